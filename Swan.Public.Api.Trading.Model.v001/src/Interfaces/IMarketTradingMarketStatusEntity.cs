namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Read-only pair; IMarketSummaryDto declares the same two members separately.
    /// </summary>
    public interface IMarketTradingMarketStatusEntity
    {
        bool TradeViaApi { get; }
        MarketStatus MarketStatus { get; }
    }
}
