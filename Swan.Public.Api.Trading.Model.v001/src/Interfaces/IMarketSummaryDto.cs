namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    public interface IMarketSummaryDto : IFinancialProfileMarketDto
    {
        int Id { get; }
        string Name { get; }
        int DecimalPlaces { get; }
        decimal BetPer { get; }
        /// <summary>
        /// Declared here as in IMarketTradingMarketStatusEntity, but this interface does not
        /// inherit that one.
        /// </summary>
        bool TradeViaApi { get; }
        MarketStatus MarketStatus { get; }
        int ExchangeId { get; }
        ProductType MarketType { get; }
        SettlementType SettlementType { get; }
        MarketPriceSummaryDto Price { get; }
    }
}
