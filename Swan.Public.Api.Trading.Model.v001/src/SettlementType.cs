namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the type of settlement/expiry of a market.
    /// </summary>
    public enum SettlementType
    {
        /// <summary>
        /// Cash settlement.
        /// </summary>
        Cash = 1,

        /// <summary>
        /// Futures settlement.
        /// </summary>
        Futures = 2
    }
}
