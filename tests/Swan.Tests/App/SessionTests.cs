using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Widget;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Plugins.File;
using Swan.Public.Api.Trading.Client.v001.Session;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Session;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Xunit;

namespace Swan.Tests.App
{
    public class SessionTests : AppTest
    {
        public SessionTests(ServerFixture server) : base(server)
        {
        }

        /// <summary>
        /// Logout is the last option, so the option count is its 1-based position.
        /// </summary>
        private string TapLogout()
        {
            return Do("tap SelectMenuOptionCommand Options " + ((MainMenuViewModel)Device.ViewModel).Options.Count);
        }

        [Fact]
        public void LogoutAsksFirstThenLogsOutOnTheServerAndLeavesOnlyTheLoginScreen()
        {
            LogIn("demo", "demo123");
            // The token is read before logging out, so the server can be checked for refusing it
            // afterwards.
            var token = ((IRestApiSession)Mvx.Resolve<ISessionManager>().Session).Authentication.Token;

            Assert.Contains("[dialog] Logout?", TapLogout());
            Do("answer Cancel");
            // Cancelling must leave both the screen and the connection unchanged.
            Assert.Equal(("MainMenuView", SessionManagementState.Connected), (Screen, Mvx.Resolve<ISessionManager>().State));

            TapLogout();
            Do("answer Logout");
            WaitFor("LoginView");
            // Only the login screen may remain among unfinished activities; every screen behind it
            // must be closed.
            Assert.Equal(new[] { "LoginView" }, ActivityStack.Activities.Where(a => !a.IsFinishing).Select(a => a.GetType().Name));
            var request = new HttpRequestMessage(HttpMethod.Get, ServerFixture.Url + "Account");
            request.Headers.Authorization = new AuthenticationHeaderValue("Broker", token);
            // The token from before the logout must now get 401 from the server.
            Assert.Equal(HttpStatusCode.Unauthorized, new HttpClient().Send(request).StatusCode);
        }

        [Fact]
        public void WhileTheStreamReconnectsTheScreenSaysSoAndCommandsAreRefused()
        {
            LogIn();
            var sessionManager = Mvx.Resolve<ISessionManager>();
            var reconnectionViewModel = ((MainMenuViewModel)Device.ViewModel).ReconnectionViewModel;
            var reconnected = false;
            sessionManager.Reconnected += (s, e) => reconnected = true;
            // The stand-in's first reconnection attempt succeeds at once: the stream's thread is
            // held in the Reconnecting state until the user has tried a command.
            var reconnecting = new ManualResetEventSlim();
            var release = new ManualResetEventSlim();
            EventHandler<SessionManagementStateChangedEventArgs> hold = (s, e) =>
            {
                if (e.CurrentState == SessionManagementState.Reconnecting)
                {
                    reconnecting.Set();
                    // The wait is bounded at 10 seconds, so a failing test cannot hold the
                    // stream's thread forever.
                    release.Wait(10000);
                }
            };
            sessionManager.StateChanged += hold;
            // A count of zero would mean no stream was dropped and no reconnection would follow.
            Assert.True(Server.Host.DropStreams("1#SPREADS") > 0);
            Assert.True(Device.WaitUntil(() => reconnecting.IsSet && reconnectionViewModel.IsSessionReconnecting, 10000), "No reconnection shown");
            // Gives the progress dialog time to show.
            Do("wait 100");
            Assert.Equal("[progress] Reconnecting...", Device.Dialog.ToString());

            // The tap is refused while reconnecting: the screen stays and a toast explains why.
            Do("tap SelectMainMenuOptionCommand Options 1");
            Assert.Equal("MainMenuView", Screen);
            Assert.Equal("Not connected. Please try again in a moment.", Toast.Shown.Last().Text);
            // The handler is removed before the release, so later reconnections are not held.
            sessionManager.StateChanged -= hold;
            release.Set();

            Assert.True(Device.WaitUntil(() => reconnected && reconnectionViewModel.State == SessionManagementState.Connected && Device.Dialog == null, 10000), "Not reconnected");
        }

        [Fact]
        public void TheNetworkBroadcastReachesTheNetworkStateService()
        {
            var networkStateService = Mvx.Resolve<INetworkStateService>();
            // The device has no Wi-Fi: the receiver reports mobile data or none.
            networkStateService.CurrentNetworkState = NetworkState.ConnectedWifi;

            Application.Context.SendBroadcast(new Intent("android.net.conn.CONNECTIVITY_CHANGE", null));

            Assert.NotEqual(NetworkState.ConnectedWifi, networkStateService.CurrentNetworkState);
        }

        [Fact]
        public void AnUnhandledExceptionIsStoredAndSentWithTheNextLogin()
        {
            LogIn();
            // Only reports after this count are searched, so reports left by earlier tests cannot
            // satisfy the check.
            var reports = Server.Host.ErrorReports.Count;
            // Tapping without an option makes the command fail with a NullReferenceException,
            // which must be stored in SessionErrors.json.
            Do("tap SelectMenuOptionCommand");
            string stored;
            Assert.True(Mvx.Resolve<IMvxFileStore>().TryReadTextFile("SessionErrors.json", out stored));
            Assert.Contains("NullReferenceException", stored);

            TapLogout();
            Do("answer Logout");
            WaitFor("LoginView");
            // The stored report is sent with this next login.
            LogIn();
            Wait.Until(() => Server.Host.ErrorReports.Skip(reports).Any(r => r.Username == "spreads" && r.ExceptionName == "NullReferenceException"), "the error report on the server");
        }
    }
}
