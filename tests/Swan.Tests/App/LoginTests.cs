using Android.App;
using Cirrious.CrossCore;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Session;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Model.v001;
using Xunit;

namespace Swan.Tests.App
{
    /// <summary>
    /// Each test drives the app through Do commands and checks the screen, the resolved services or
    /// the server afterwards.
    /// </summary>
    public class LoginTests : AppTest
    {
        public LoginTests(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void UserWithOneProductTypeGoesToTheMainMenuAndTheNameIsRememberedForTheNextStart()
        {
            // Saving must be switched on before logging in, or the relaunch below finds no user
            // name to show.
            Do("set SaveDetails true");
            LogIn();
            Assert.Equal("MainMenuView", Screen);
            Assert.Equal(ProductType.SpreadBet, Mvx.Resolve<IClientService>().ProductType);

            // The relaunch must land on the login screen with the saved name filled in, not on the
            // main menu.
            Device.Launch();
            WaitFor("LoginView");
            Assert.Equal("spreads", ((LoginViewModel)Device.ViewModel).Username);
        }

        [Fact]
        public void UserWithTwoProductTypesPicksOneBeforeTheMainMenu()
        {
            // "demo" has two product types, so the login stops at the account choice instead of
            // the main menu.
            Do("set Username demo", "set Password demo123", "tap LoginCommand");
            WaitFor("AccountSelectView");
            Assert.Equal(2, ((AccountSelectViewModel)Device.ViewModel).ProductTypes.Count);

            // Entries are counted from 1, so 2 is the second product type, which must come out as
            // CFD.
            Do("tap SelectProductTypeCommand ProductTypes 2");
            WaitFor("MainMenuView");
            Assert.Equal(ProductType.CFD, Mvx.Resolve<IClientService>().ProductType);
        }

        [Fact]
        public void MissingFieldsAreRefusedBeforeAnyRequestAndAWrongPasswordShowsTheLoginError()
        {
            // Printed output holds only the toast, so the missing field was refused without a
            // login request.
            var printed = Do("set Username spreads", "set Password", "tap LoginCommand", "wait 500");
            Assert.Equal("[toast] * Enter your password.", printed.Trim());
            printed = Do("set Username", "set Password spreads123", "tap LoginCommand", "wait 500");
            Assert.Equal("[toast] * Enter your user name.", printed.Trim());

            Do("set Username spreads", "set Password wrong", "tap LoginCommand");
            // ProgressDialog derives from AlertDialog, so the "logging in" progress is excluded
            // and only the error dialog counts.
            Assert.True(Device.WaitUntil(() => Device.Dialog is AlertDialog && !(Device.Dialog is ProgressDialog), 10000), "No login error dialog");
            Assert.Contains("incorrect", ((AlertDialog)Device.Dialog).Message);
            Do("back");
            Assert.Null(Device.Dialog);
            Assert.Equal("LoginView", Screen);
            Assert.Equal(ClientServiceState.LoggedOut, Mvx.Resolve<IClientService>().State);
        }

        [Fact]
        public void DemoLoginLogsIntoTheDemoSessionAndBackReturnsToTheLiveLogin()
        {
            Do("tap DemoLoginCommand");
            WaitFor("DemoLoginView");
            Do("back");
            WaitFor("LoginView");
            // Backing out of the demo login must put the session type back to Production.
            Assert.Equal(SessionType.Production, Mvx.Resolve<IClientService>().SessionType);

            Do("tap DemoLoginCommand");
            WaitFor("DemoLoginView");
            LogIn("demo", "demo123");
            Assert.Equal(SessionType.Demo, Mvx.Resolve<IClientService>().SessionType);
            Assert.True(((MainMenuViewModel)Device.ViewModel).IsDemo);
        }
    }
}
