using System.Linq;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Model.v001;
using Xunit;

namespace Swan.Tests.Client
{
    [Collection("server")]
    public class MarketTests
    {
        private readonly ServerFixture _server;

        public MarketTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void Market_lists_search_and_a_market_carry_live_prices_chart_and_bands()
        {
            using (var session = _server.LogIn())
            using (var client = session.Create(ProductType.SpreadBet))
            {
                var lists = client.MarketLists;
                var groups = lists.GetMarketGroups();
                // Top-level group ids; the first group has two child groups.
                Assert.Equal(new[] { 1, 4, 5, 6 }, groups.Select(g => g.Id.Id));
                Assert.Equal(new[] { "UK & Europe", "Americas" }, groups[0].Children.Select(c => c.Name));
                Assert.Equal(new[] { 21 }, lists.GetSystemWatchlists().Select(l => l.Id.Id));
                Assert.Equal(new[] { 31 }, lists.GetUserWatchlists().Select(l => l.Id.Id));

                var watchlist = lists.GetMarketList(new MarketListIdDto(MarketListType.SystemWatchlist, 21));
                var listPrices = 0;
                watchlist.PriceChanged += (s, e) => listPrices++;
                // Sorted, because only membership is checked, not the list's order.
                Assert.Equal(new[] { 101, 103, 104, 106 }, watchlist.Select(m => m.Id).OrderBy(id => id));
                // An ad hoc list of the given market ids, with its own price events.
                var custom = lists.GetMarkets(102, 105);
                var customPrices = 0;
                custom.PriceChanged += (s, e) => customPrices++;
                Assert.Equal(new[] { 102, 105 }, custom.Select(m => m.Id).OrderBy(id => id));

                // The lower-case text still finds market 107.
                Assert.Equal(new[] { 107 }, client.SearchMarkets(new MarketSearchCriteria("vodafone")).Select(m => m.Id));

                var market = client.GetMarket(101);
                var prices = 0;
                market.PriceChanged += (s, e) => prices++;
                Assert.Equal("UK 100 Rolling Daily", market.Name);
                Assert.Contains("/Charts/101", market.Chart);
                // Two spread bands starting at 0 and 100, so 150 falls in the second band.
                Assert.Equal(new[] { 0, 100 }, client.SpreadProfileService.GetSpreadBandsForMarket(market).Select(b => b.LowerLimit));
                Assert.Equal(1m, client.SpreadProfileService.GetSpreadAdjustmentForMarket(market, 150)); // half of the band's 2 points on each side
                Assert.Equal(new[] { 5m, 10m }, client.MarginProfileService.GetMarginBandsForMarket(market).Select(b => b.Amount));

                // Counters are checked only at the end, so all three subscriptions wait together.
                Wait.Until(() => listPrices > 0 && customPrices > 0 && prices > 0, "price updates on the watchlist, the custom list and the market");
                custom.Dispose();
            }
        }
    }
}
