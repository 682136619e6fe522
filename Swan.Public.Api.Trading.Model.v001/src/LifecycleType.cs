namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the recurrence of expiry for a market.
    /// </summary>
    public enum LifecycleType
    {
        /// <summary>
        /// The market expires daily.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// The market expires monthly.
        /// </summary>
        Monthly = 2,

        /// <summary>
        /// The market expires quarterly.
        /// </summary>
        Quarterly = 3,

        /// <summary>
        /// The market does not expire.
        /// </summary>
        Nonexpiring = 4
    }
}
