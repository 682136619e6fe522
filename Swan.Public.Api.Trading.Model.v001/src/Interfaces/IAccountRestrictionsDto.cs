namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents the trading restrictions relevant to an account, including suspension.
    /// </summary>
    internal interface IAccountRestrictionsDto
    {
        /// <summary>
        /// Gets a value indicating whether the account is able to trade at all (no limitations to new or existing positions).
        /// </summary>
        bool CanTrade { get; }

        /// <summary>
        /// Gets a value indicating whether the account is able to place new orders.
        /// </summary>
        bool CanPlaceOrder { get; }
    }
}
