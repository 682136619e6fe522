namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents the current state of the market's price.
    /// </summary>
    public interface IMarketPriceStateDto
    {
        /// <summary>
        /// Gets a value indicating whether the price is indicative. That means the price might change once trades are placed.
        /// </summary>
        bool Indicative { get; }

        /// <summary>
        /// Gets a value indicating whether the price is fast. Quotes against this price are not tradeable.
        /// </summary>
        bool Fast { get; }

        /// <summary>
        /// Gets a value indicating whether the price is 'wide'; that is - may no longer accurately reflect changes to the underlying trade.
        /// </summary>
        bool Wide { get; }

        /// <summary>
        /// Gets a value indicating whether the price is stale (delayed).
        /// </summary>
        bool Stale { get; }

        /// <summary>
        /// Gets a value indicating whether the market data provider for this market is not currently able to provide data for this market.
        /// </summary>
        bool Misconfigured { get; }

        /// <summary>
        /// Gets a value indicating whether all dealing for this market is currently unavailable (for example, halted market or outside of trading hours). Eg. closed positions will not
        /// return a quotable opportunity.
        /// </summary>
        bool Unavailable { get; }
    }
}
