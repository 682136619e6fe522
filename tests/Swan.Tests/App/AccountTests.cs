using System.Linq;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Model.v001;
using Xunit;

namespace Swan.Tests.App
{
    public class AccountTests : AppTest
    {
        public AccountTests(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void AccountShowsTheAccountWhoseResourcesFollowATradeAndSwitchesToTheOtherProductType()
        {
            LogIn("demo", "demo123");
            Do("tap SelectMenuOptionCommand Options 5");
            WaitFor("AccountView");
            var account = (AccountViewModel)Device.ViewModel;
            Assert.Equal(("Demo Trader", 1001), (account.Name, account.Id));

            var margin = account.AccountResourcesViewModel.Margin;
            // The baseline is taken before the trade, because the test only passes if the margin
            // first rises and then returns to exactly this value.
            var before = margin.Amount;
            // The trade is booked through a second login, not through the app, so the device sees
            // the margin change only when the server sends it.
            using (var session = Server.LogIn())
            using (var client = session.Create(ProductType.CFD))
            {
                var market = client.GetMarket(201);
                market.SubmitTrade(1);
                Assert.True(Device.WaitUntil(() => margin.Amount > before, 10000), "The account's margin did not follow the trade");
                // The trade must reach this client's own trades stream first; until then
                // OpenTrades has no trade on market 201 and First would throw.
                Wait.Until(() => client.OpenTrades.Any(t => t.MarketId == 201), "the trade on the trades stream");
                market.CloseTrade(client.OpenTrades.First(t => t.MarketId == 201));
                Assert.True(Device.WaitUntil(() => margin.Amount == before, 10000), "The account's margin did not follow the close");
            }

            account.SelectionChangedCommand.Execute(MenuItem.GetMenuItem(MenuItemOption.SwitchAccount, account.TextSource));
            WaitFor("AccountSelectView");
            Do("tap SelectProductTypeCommand ProductTypes 2");
            WaitFor("MainMenuView");
            Assert.Equal(ProductType.CFD, ((MainMenuViewModel)Device.ViewModel).ViewModelService.ClientService.ProductType);
        }

        [Fact]
        public void AccountHistoryShowsTheLast50ItemsThenTheLast7Days()
        {
            LogIn("demo", "demo123");
            Do("tap SelectMenuOptionCommand Options 6");
            WaitFor("AccountHistoryView");
            var history = (AccountHistoryViewModel)Device.ViewModel;
            // The deposit is outside the last 7 days but still among the last 50 items, so seeing
            // it here and losing it after the filter shows the filter took effect.
            Assert.True(Device.WaitUntil(() => history.HistoryItems.Any(h => h.LedgerProcessType == LedgerProcessType.Bacs), 10000), "The 40 days old deposit is not among the last 50 items");

            Do("tap Filter7DaysCommand");
            Assert.True(Device.WaitUntil(() => history.HistoryItems.All(h => h.LedgerProcessType != LedgerProcessType.Bacs), 10000), "History older than 7 days still shows");
            Assert.Contains(history.HistoryItems, h => h.MarketName == "Germany 40 Rolling Daily");
        }

        [Fact]
        public void TheMoreMenuOpensTheAccountAndTheContactDetails()
        {
            LogIn();
            var more = ((MainMenuViewModel)Device.ViewModel).MoreMenuViewModel;
            // The order is asserted because the steps below pick the menu items by index: 1 for
            // contact details, 0 for the account.
            Assert.Equal(new[] { MenuItemOption.Account, MenuItemOption.ContactDetails, MenuItemOption.Logout }, more.Options.Select(o => o.Option));

            more.SelectMenuOptionCommand.Execute(more.Options[1]);
            WaitFor("ContactDetailsView");
            Assert.Equal("Contact us", ((ContactDetailsViewModel)Device.ViewModel).Title);
            Do("back");
            more.SelectMenuOptionCommand.Execute(more.Options[0]);
            WaitFor("AccountView");
            Assert.Equal("Spread Bettor", ((AccountViewModel)Device.ViewModel).Name);
        }
    }
}
