namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the tradeable product type.
    /// </summary>
    public enum ProductType
    {
        /// <summary>
        /// Spread betting.
        /// </summary>
        SpreadBet = 1,

        /// <summary>
        /// Contract for difference.
        /// </summary>
        CFD = 2
    }
}
