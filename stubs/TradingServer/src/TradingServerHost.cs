// Stand-in for the broker's trading API server and its Lightstreamer push server: the host.
// Run it with `dotnet run --project stubs/TradingServer -- --urls http://127.0.0.1:5080`, or start it in-process with
// TradingServerHost.Start(url). REST and stream share the one port; the data comes from Data/ beside the assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace TradingServer
{
    public sealed class TradingServerHost : IDisposable
    {
        private readonly WebApplication _app;
        private readonly State _state;

        private TradingServerHost(string[] args, string dataFolder)
        {
            _state = State.Load(dataFolder ?? Path.Combine(AppContext.BaseDirectory, "Data"));
            _state.Streams = new Streams(_state);
            var rest = new RestApi(_state);

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            _app = builder.Build();
            _app.Run(rest.Handle);
            // Open streams would hold up the shutdown: end them first.
            _app.Lifetime.ApplicationStopping.Register(() => _state.Streams.EndAll());
        }

        /// <summary>Starts the server on the URL (e.g. "http://127.0.0.1:5080") with the data files of dataFolder (default: Data beside the assembly).</summary>
        public static TradingServerHost Start(string url, string dataFolder = null)
        {
            var host = new TradingServerHost(new[] { "--urls", url }, dataFolder);
            host.Run();
            return host;
        }

        private void Run()
        {
            _app.StartAsync().GetAwaiter().GetResult();
            _state.StartPrices();
        }

        public IEnumerable<string> Urls => _app.Urls;

        /// <summary>The error reports received so far (POST Errors), oldest first.</summary>
        public IReadOnlyList<ErrorReport> ErrorReports
        {
            get
            {
                lock (_state.Sync)
                    return _state.ErrorReports.ToList();
            }
        }

        /// <summary>The server's state (trades, orders, accounts ...); read it under State.Sync.</summary>
        internal State State => _state;

        /// <summary>Ends the stream sessions of a user ("{AccountOperatorId}#{USERNAME}"; null: all) as POST /lightstreamer/drop does; returns how many.</summary>
        public int DropStreams(string user = null) => _state.Streams.Drop(user);

        public void Dispose()
        {
            _state.Dispose();
            _app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)_app).Dispose();
        }

        public static void Main(string[] args)
        {
            var host = new TradingServerHost(args, null);
            host.Run();
            Console.WriteLine("Trading server listening on " + string.Join(", ", host.Urls) + "; users: " +
                              string.Join(", ", host._state.Users.Select(u => u.Username + " (" + string.Join("/", u.Account.TradingAccounts.Select(ta => ta.AccountType)) + ")")) +
                              "; data: " + Path.Combine(AppContext.BaseDirectory, "Data"));
            host._app.WaitForShutdown();
            host._state.Dispose();
        }
    }
}
