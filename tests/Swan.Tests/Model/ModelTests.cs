using System.Collections.Generic;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;
using Xunit;

namespace Swan.Tests.Model
{
    public class ModelTests
    {
        private class Market : IMarketTradingMarketStatusEntity
        {
            public bool TradeViaApi { get; set; }
            public MarketStatus MarketStatus { get; set; }
        }

        /// <summary>
        /// An indicative or stale price, or a closed market, leaves orders only; an unavailable
        /// price, finished trading or no API trading stops everything. Booking needs Open; orders
        /// need anything but NoTrading.
        /// </summary>
        [Theory]
        [InlineData(true, MarketStatus.Open, false, false, false, MarketTradingState.Open)]
        [InlineData(true, MarketStatus.Open, true, false, false, MarketTradingState.OrdersOnly)]
        [InlineData(true, MarketStatus.Open, false, true, false, MarketTradingState.OrdersOnly)]
        [InlineData(true, MarketStatus.Closed, false, false, false, MarketTradingState.OrdersOnly)]
        [InlineData(true, MarketStatus.Open, false, false, true, MarketTradingState.NoTrading)]
        [InlineData(true, MarketStatus.FinishedTrading, false, false, false, MarketTradingState.NoTrading)]
        [InlineData(false, MarketStatus.Open, false, false, false, MarketTradingState.NoTrading)]
        public void Trading_state_follows_market_status_and_price_state(bool tradeViaApi, MarketStatus status, bool indicative, bool stale, bool unavailable, MarketTradingState expected)
        {
            var market = new Market { TradeViaApi = tradeViaApi, MarketStatus = status };
            // Only the first, fourth and sixth flags vary; the rest stay false.
            var priceState = new MarketPriceStateDto(indicative, false, false, stale, false, unavailable);

            var change = MarketTradingStatusCalculator.GetTradingStateChange(market, priceState, MarketTradingState.Open);

            Assert.Equal(expected, change.NewTradingState);
            Assert.Equal(expected == MarketTradingState.Open, MarketTradingStatusCalculator.CanBookTrade(market, priceState));
            Assert.Equal(expected != MarketTradingState.NoTrading, MarketTradingStatusCalculator.CanPlaceOrder(market, priceState));
        }

        /// <summary>
        /// Null equals null but not an empty list, and order counts.
        /// </summary>
        [Theory]
        [InlineData(null, null, true)]
        [InlineData(new[] { 1, 2 }, new[] { 1, 2 }, true)]
        [InlineData(new[] { 1, 2 }, new[] { 2, 1 }, false)]
        [InlineData(new[] { 1, 2 }, new[] { 1 }, false)]
        [InlineData(null, new int[0], false)]
        public void Dtos_compare_lists_by_content(int[] ids, int[] otherIds, bool expected)
        {
            var request = new MarketListCreationRequestDto("Watch", ids == null ? null : new List<int>(ids));
            var other = new MarketListCreationRequestDto("Watch", otherIds == null ? null : new List<int>(otherIds));

            Assert.Equal(expected, request.Equals(other));
            // Both directions are checked so equality stays symmetric when one side holds a null
            // list.
            Assert.Equal(expected, other.Equals(request));
        }

        [Fact]
        public void Spread_adjustment_widens_the_price_once()
        {
            var price = new MarketPriceDto(1, 2, 99m, 101m, 0m, 0m, 0m, 0m, new MarketPriceStateDto(false, false, false, false, false, false));

            // Set twice on purpose: the adjustment works from the original price, so 99 and 101
            // become 98 and 102, not 97 and 103.
            price.SpreadAdjustment = 1m;
            price.SpreadAdjustment = 1m;

            Assert.Equal(98m, price.Bid);
            Assert.Equal(102m, price.Ask);
        }

        [Fact]
        public void Market_list_id_is_a_value_key_whose_composite_id_ends_in_the_id()
        {
            // The lookup with a new instance only succeeds because equality and hash code go by
            // value.
            var lists = new Dictionary<MarketListIdDto, string> { { new MarketListIdDto(MarketListType.SystemWatchlist, 42), "Popular" } };

            Assert.Equal("Popular", lists[new MarketListIdDto(MarketListType.SystemWatchlist, 42)]);
            // The mask keeps the low 48 bits, which must give back 42.
            Assert.Equal(42, new MarketListIdDto(MarketListType.SystemWatchlist, 42).CompositeId & 0xFFFFFFFFFFFF);
        }
    }
}
