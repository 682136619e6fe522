/*
 * Disposable wrapper around an IMarket that raises events when the market changes, when it is
 * removed and when its price changes; IsValid comes from IModelObject.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using System;
    using Swan.Public.Api.Trading.Client.v001.Markets;
    using Swan.Public.Api.Trading.Client.v001.Prices;

    public interface IMarketModel : IModelObject
    {
        event EventHandler<MarketChangedEventArgs> MarketChanged;

        event EventHandler<MarketRemovedEventArgs> MarketRemoved;

        event EventHandler<PriceChangedEventArgs> PriceChanged;

        IMarket Market { get; }
    }
}
