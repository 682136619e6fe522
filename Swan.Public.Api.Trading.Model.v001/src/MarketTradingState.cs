namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the trading state of a market.
    /// </summary>
    public enum MarketTradingState
    {
        /// <summary>
        /// The market is open for orders and trades.
        /// </summary>
        Open = 0,

        /// <summary>
        /// The market accepts orders only.
        /// </summary>
        OrdersOnly = 1,

        /// <summary>
        /// The market is not trading.
        /// </summary>
        NoTrading = 2
    }
}
