namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a market's current price where only the minimal information thought relevant for non-real-time
    /// applications is required.
    /// </summary>
    public interface IMarketPriceSummaryDto
    {
        /// <summary>
        /// Gets the unique ID of this price version.
        /// </summary>
        long Id { get; }

        /// <summary>
        /// Gets the bid price.
        /// </summary>
        decimal Bid { get; }

        /// <summary>
        /// Gets the ask price.
        /// </summary>
        decimal Ask { get; }

        /// <summary>
        /// Gets the change on day.
        /// </summary>
        decimal ChangeOnDay { get; }

        /// <summary>
        /// Gets the percentage of change on day.
        /// </summary>
        decimal ChangeOnDayPercentage { get; }

        /// <summary>
        /// Gets the current price state.
        /// </summary>
        MarketPriceStateDto State { get; }
    }
}
