namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the type of underlying of a market.
    /// </summary>
    public enum UnderlyingType
    {
        /// <summary>
        /// NotSet is 0, so an unassigned field reads as NotSet.
        /// </summary>
        NotSet = 0,
        Equity = 1,
        Commodity = 2,
        Index = 3,
        FX = 4,
        InterestRate = 5,
        Funds = 6,
        Option = 7
    }
}
