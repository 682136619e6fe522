using System;
using System.Threading;
using System.Threading.Tasks;
using Swan.Public.Api.Trading.Client.v001.Factory;
using Swan.Public.Api.Trading.Client.v001.Session;
using TradingServer;
using Xunit;

namespace Swan.Tests
{
    /// <summary>The stand-in trading server, started once for the whole test run on the address the app's shipped settings name (_Shared.json).</summary>
    public sealed class ServerFixture : IDisposable
    {
        public const string Url = "http://127.0.0.1:5080/";

        public ServerFixture()
        {
            Host = TradingServerHost.Start(Url.TrimEnd('/'));
        }

        public TradingServerHost Host { get; }

        /// <summary>A new session of the trading client, not logged in.</summary>
        public ISwanSession NewSession()
        {
            // Made on a pool thread, which has no synchronization context: the client then raises its
            // events on the stream's thread, in stream order, as a single UI thread would.
            var factory = Task.Run(() => new SwanSessionFactory("Swan.Tests")).Result;
            return factory.Create(Url);
        }

        /// <summary>A new session logged in as the user (see stubs/TradingServer/Data/users.json).</summary>
        public ISwanSession LogIn(string username = "demo", string password = "demo123")
        {
            var session = NewSession();
            session.Login(null, username, password);
            return session;
        }

        public void Dispose()
        {
            Host.Dispose();
        }
    }

    /// <summary>Test classes marked [Collection("server")] share the one server and run one after another.</summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }

    public static class Wait
    {
        /// <summary>Waits up to 10 s for the condition to hold; fails the test naming what did not happen.</summary>
        public static void Until(Func<bool> condition, string what)
        {
            Assert.True(SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(10)), "Timed out waiting for " + what);
        }
    }
}
