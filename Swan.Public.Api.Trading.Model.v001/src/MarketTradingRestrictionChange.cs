namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents an upcoming change to the trading restrictions of a market.
    /// </summary>
    public enum MarketTradingRestrictionChange
    {
        /// <summary>
        /// No change.
        /// </summary>
        None = 1,

        /// <summary>
        /// The market will no longer allow trades.
        /// </summary>
        WillNotAllowTrades = 2,

        /// <summary>
        /// The market will no longer allow orders or trades.
        /// </summary>
        WillNotAllowOrdersOrTrades = 3
    }
}
