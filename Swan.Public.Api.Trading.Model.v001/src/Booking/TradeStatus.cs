namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Represents the status of a trade.
    /// </summary>
    public enum TradeStatus
    {
        /// <summary>
        /// The trade is open, having no closing date.
        /// </summary>
        Open,

        /// <summary>
        /// The trade is closed.
        /// </summary>
        Closed,

        /// <summary>
        /// A stop order on the trade triggered and it has been closed.
        /// </summary>
        TriggeredStopOrder,

        /// <summary>
        /// A limit order on the trade triggered and it has been closed.
        /// </summary>
        TriggeredLimitOrder
    }
}
