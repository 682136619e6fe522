namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the open status of a market.
    /// </summary>
    public enum MarketStatus
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 is not a defined status.
        /// </summary>
        Open = 1,
        Closed = 2,
        NotTradingYet = 3,
        FinishedTrading = 4,
        ExchangeBreak = 5,
        ExchangeOnHoliday = 6,
        ExchangeClosed = 7,
        Misconfigured = 8
    }
}
