namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Four separate flags; nothing here stops several being true together.
    /// </summary>
    public interface IMarketTradingPriceStateEntity
    {
        bool Indicative { get; }
        bool Stale { get; }
        bool Misconfigured { get; }
        bool Unavailable { get; }
    }
}
