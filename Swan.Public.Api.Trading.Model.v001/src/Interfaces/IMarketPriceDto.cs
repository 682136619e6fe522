namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents the current price of a market.
    /// </summary>
    public interface IMarketPriceDto : IMarketPriceSummaryDto
    {
        /// <summary>
        /// Gets the unique ID of this price version.
        /// </summary>
        long Id { get; }

        /// <summary>
        /// Gets the externally visible ID of the market.
        /// </summary>
        int MarketId { get; }

        /// <summary>
        /// Gets the bid price.
        /// </summary>
        decimal Bid { get; }

        /// <summary>
        /// Gets the ask price.
        /// </summary>
        decimal Ask { get; }

        /// <summary>
        /// Gets the day high.
        /// </summary>
        decimal High { get; }

        /// <summary>
        /// Gets the day low.
        /// </summary>
        decimal Low { get; }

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
