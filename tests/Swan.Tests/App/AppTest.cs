using System;
using System.IO;
using AndroidHost;
using Xunit;

namespace Swan.Tests.App
{
    /// <summary>
    /// Base of the tests that drive the app as the device would: each test launches the app afresh
    /// (its own storage folder) against the one stand-in server.
    /// </summary>
    [Collection("server")]
    public abstract class AppTest
    {
        protected AppTest(ServerFixture server)
        {
            Server = server;
            Device = new Device(Path.Combine(Path.GetTempPath(), "swan-tests", Guid.NewGuid().ToString("N")));
            Device.Launch();
            WaitFor("LoginView");
        }

        protected ServerFixture Server { get; }

        protected Device Device { get; }

        protected string Screen
        {
            get { return Device.Activity == null ? null : Device.Activity.GetType().Name; }
        }

        /// <summary>Runs the app until the named screen is in front (10 s at most).</summary>
        protected void WaitFor(string screen)
        {
            Assert.True(Device.WaitUntil(() => Screen == screen, 10000), "Expected " + screen + ", saw " + Screen);
        }

        /// <summary>Types the lines one after another, as the user would.</summary>
        protected string Do(params string[] lines)
        {
            var printed = string.Empty;
            foreach (var line in lines)
            {
                printed += Device.Do(line);
            }

            return printed;
        }

        /// <summary>Logs in from the login screen; a user with two product types then picks the first.</summary>
        protected void LogIn(string username = "spreads", string password = "spreads123")
        {
            Do("set Username " + username, "set Password " + password, "tap LoginCommand");
            Assert.True(Device.WaitUntil(() => Screen == "MainMenuView" || Screen == "AccountSelectView", 10000), "Login stayed on " + Screen);
            if (Screen == "AccountSelectView")
            {
                Do("tap SelectProductTypeCommand ProductTypes 1");
                WaitFor("MainMenuView");
            }
        }
    }
}
