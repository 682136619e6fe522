namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a market summary with basic price, for use in the calculations this DTO is defined within.
    /// </summary>
    public interface IFinancialProfileMarketDto
    {
        /// <summary>
        /// Gets the Market ID.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the number of decimals for display/bet placement purposes.
        /// </summary>
        int DecimalPlaces { get; }

        /// <summary>
        /// Gets the generic bet per value, which is also the multiplier for LOTS/PERCENT units.
        /// </summary>
        decimal BetPer { get; }

        /// <summary>
        /// Gets the exchange ID.
        /// </summary>
        int ExchangeId { get; }

        /// <summary>
        /// Gets the type of settlement/expiry for this market. This can be of type cash, futures.
        /// </summary>
        SettlementType SettlementType { get; }

        /// <summary>
        /// Gets the Product type of this market.
        /// </summary>
        ProductType MarketType { get; }

        /// <summary>
        /// Gets the price object from this market.
        /// </summary>
        /// <returns>An object of type <see cref="MarketPriceSummaryDto"/> with minimal price information.</returns>
        IMarketPriceSummaryDto GetPrice();
    }
}
