namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the type of a market list.
    /// </summary>
    public enum MarketListType
    {
        /// <summary>
        /// A custom list.
        /// </summary>
        Custom = 0,

        /// <summary>
        /// A system-defined watchlist.
        /// </summary>
        SystemWatchlist = 1,

        /// <summary>
        /// A market group (category).
        /// </summary>
        MarketGroup = 2,

        /// <summary>
        /// A watchlist defined by the user.
        /// </summary>
        UserWatchlist = 65537
    }
}
