using System.Linq;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;
using Xunit;

namespace Swan.Tests.App
{
    public class MarketsTests : AppTest
    {
        public MarketsTests(ServerFixture server) : base(server)
        {
        }

        [Fact]
        public void MainMenuOptionsOpenTheirScreens()
        {
            LogIn("demo", "demo123");
            // Screens in menu order; the first two options both open the market lists screen, as
            // groups and as watchlists.
            var screens = new[] { "MarketListsView", "MarketListsView", "TradesView", "OrdersView", "AccountView", "AccountHistoryView", "AccountSelectView", "ContactDetailsView" };
            for (var i = 0; i < screens.Length; i++)
            {
                Do("tap SelectMainMenuOptionCommand Options " + (i + 1));
                WaitFor(screens[i]);
                // Only the two market list screens load lists, which stay null until the server
                // answers.
                if (i < 2)
                {
                    Assert.True(Device.WaitUntil(() => ((MarketListsViewModel)Device.ViewModel).MarketLists != null, 5000));
                    // The first option's lists include "Indices", the second's include "Popular
                    // Markets".
                    Assert.Contains(i == 0 ? "Indices" : "Popular Markets", ((MarketListsViewModel)Device.ViewModel).MarketLists.Select(l => l.Name));
                }

                Do("back");
                WaitFor("MainMenuView");
            }
        }

        [Fact]
        public void MarketGroupsAndWatchlistsOpenListsOfMarketsWithLivePrices()
        {
            LogIn();
            Do("tap SelectMainMenuOptionCommand Options 1");
            WaitFor("MarketListsView");
            Do("tap SelectMarketListCommand MarketLists 1");
            // The first tap opens the "Indices" group inside the same view, so only the title
            // changes.
            Assert.True(Device.WaitUntil(() => ((MarketListsViewModel)Device.ViewModel).Title == "Indices", 10000));
            // The second tap on entry 1 opens the group's list of markets on its own screen.
            Do("tap SelectMarketListCommand MarketLists 1");
            WaitFor("MarketListView");
            var list = (MarketListViewModel)Device.ViewModel;
            Assert.True(Device.WaitUntil(() => list.Entities != null && list.Entities.Count == 2, 10000));
            // The "Indices" group holds markets 101 and 102, in this order.
            Assert.Equal(new[] { 101, 102 }, list.Entities.Select(m => m.Id));
            // A snapshot of the bids: any later difference shows that prices are streaming onto
            // the list.
            var bids = list.Entities.Select(m => m.Price.Bid.Value).ToList();
            Assert.True(Device.WaitUntil(() => !list.Entities.Select(m => m.Price.Bid.Value).SequenceEqual(bids), 10000), "Prices never moved");

            // Three backs leave the market list, the group and the lists screen and reach the main
            // menu.
            Do("back", "back", "back", "tap SelectMainMenuOptionCommand Options 2");
            WaitFor("MarketListsView");
            Do("tap SelectMarketListCommand MarketLists 1");
            WaitFor("MarketListView");
            list = (MarketListViewModel)Device.ViewModel;
            // The first watchlist holds four markets.
            Assert.True(Device.WaitUntil(() => list.Entities != null && list.Entities.Count == 4, 10000));
        }

        [Fact]
        public void SearchOpensTheMarketScreenWithLivePricesAndItsTickets()
        {
            LogIn();
            var market = OpenMarket("Wall");
            // The one search result for "Wall" is market 103.
            Assert.Equal(103, market.MarketId);
            var bid = market.MarketViewModel.Price.Bid.Value;
            Assert.True(Device.WaitUntil(() => market.MarketViewModel.Price.Bid.Value != bid, 10000), "Price never moved");
            Assert.True(market.MarketViewModel.Price.Ask.Value > market.MarketViewModel.Price.Bid.Value);

            // Trading menu entries: 1 opens the trade ticket, 2 the order ticket, 3 the market
            // info, 4 the chart.
            Do("tap SelectTradingMenuItemCommand TradingMenuItems 1");
            WaitFor("TradeBookingRequestView");
            Do("back", "tap SelectTradingMenuItemCommand TradingMenuItems 2");
            WaitFor("OrderBookingRequestView");
        }

        [Fact]
        public void MarketInfoAndChartShowTheMarket()
        {
            LogIn();
            OpenMarket("Vod");
            Do("tap SelectTradingMenuItemCommand TradingMenuItems 3");
            WaitFor("MarketInfoView");
            var info = (MarketInfoViewModel)Device.ViewModel;
            Assert.True(Device.WaitUntil(() => info.MarketName == "Vodafone Group plc", 10000));
            Assert.NotEmpty(info.SpreadFinancialProfileBands);
            Assert.NotEmpty(info.MarginFinancialProfileBands);
            Assert.NotEqual("", info.MarketOpenTime);
            Assert.NotEqual("", info.MarketCloseTime);
            // The expiry is shown as the market's expiry date string, unformatted.
            Assert.Equal(info.MarketViewModel.ExpiryDate.ToString(), info.MarketExpiry);

            Do("back", "tap SelectTradingMenuItemCommand TradingMenuItems 4");
            WaitFor("MarketChartView");
            var chart = (MarketChartViewModel)Device.ViewModel;
            Assert.True(Device.WaitUntil(() => chart.Url != null, 10000));
            // "Vod" resolves to market 107, so the chart address ends in that id.
            Assert.StartsWith(ServerFixture.Url + "Charts/107?", chart.Url);
        }

        /// <summary>From the main menu: searches the text, types it into 001's auto-complete box and picks the first entry, the search's one result.</summary>
        private TradingViewModel OpenMarket(string text)
        {
            Do("tap SelectMainMenuOptionCommand Options 1");
            WaitFor("MarketListsView");
            Do("tap SearchStringChangedCommand " + text);
            // Single() fails the test unless the search finds exactly one market.
            var result = ((MarketListsViewModel)Device.ViewModel).SearchResults.Single();
            // Typing lists the auto-complete entries numbered from 1; the search result must be
            // entry 1.
            Assert.Contains("1. " + result.Name, Do("type " + text));
            Do("pick 1");
            WaitFor("TradingView");
            var market = (TradingViewModel)Device.ViewModel;
            Assert.True(Device.WaitUntil(() => market.MarketViewModel != null, 10000));
            return market;
        }
    }
}
