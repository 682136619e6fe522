using Swan.Public.Api.Trading.Model.v001.Interfaces;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Works out what may be traded on a market from its status and its price state.
    /// Trades need a market open for API trading and a firm price (not indicative, stale,
    /// misconfigured or unavailable). Orders rest at a level, so they need neither an open
    /// session nor a firm price: a market that is only closed for now (Closed or an exchange
    /// break, holiday or close) takes orders, and so does an indicative or stale price. Nothing
    /// is possible before or after the market's trading life, on a misconfigured market or
    /// price, or when dealing on the price is unavailable.
    /// </summary>
    public static class MarketTradingStatusCalculator
    {
        public static bool CanBookTrade(IMarketTradingMarketStatusEntity market, IMarketTradingPriceStateEntity priceState)
        {
            return market.TradeViaApi && market.MarketStatus == MarketStatus.Open && CanBookTradeWithPriceState(priceState);
        }

        public static bool CanPlaceOrder(IMarketTradingMarketStatusEntity market, IMarketTradingPriceStateEntity priceState)
        {
            return market.TradeViaApi && TakesOrders(market.MarketStatus) && CanPlaceOrderWithPriceState(priceState);
        }

        public static bool CanBookTradeWithPriceState(IMarketTradingPriceStateEntity priceState)
        {
            return !priceState.Indicative && !priceState.Stale && CanPlaceOrderWithPriceState(priceState);
        }

        public static bool CanPlaceOrderWithPriceState(IMarketTradingPriceStateEntity priceState)
        {
            return !priceState.Misconfigured && !priceState.Unavailable;
        }

        /// <summary>
        /// The trading state the market is in now, next to the one it was in before.
        /// </summary>
        public static MarketTradingStateChange GetTradingStateChange(IMarketTradingMarketStatusEntity market, IMarketTradingPriceStateEntity priceState, MarketTradingState previousTradingState)
        {
            var newTradingState = CanBookTrade(market, priceState)
                ? MarketTradingState.Open
                : CanPlaceOrder(market, priceState) ? MarketTradingState.OrdersOnly : MarketTradingState.NoTrading;

            return new MarketTradingStateChange(previousTradingState, newTradingState);
        }

        private static bool TakesOrders(MarketStatus marketStatus)
        {
            switch (marketStatus)
            {
                case MarketStatus.Open:
                case MarketStatus.Closed:
                case MarketStatus.ExchangeBreak:
                case MarketStatus.ExchangeOnHoliday:
                case MarketStatus.ExchangeClosed:
                    return true;
                default:
                    return false;
            }
        }
    }
}
