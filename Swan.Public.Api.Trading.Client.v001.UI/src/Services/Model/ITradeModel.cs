/*
 * Trading model object for one ITrade; it raises TradeChanged and TradeClosed and exposes its
 * market model through ITradingModelObject.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using System;
    using Swan.Public.Api.Trading.Client.v001.Session;
    using Swan.Public.Api.Trading.Client.v001.Trades;

    public interface ITradeModel : ITradingModelObject
    {
        event EventHandler<TradeChangedEventArgs> TradeChanged;

        event EventHandler<TradeClosedEventArgs> TradeClosed;

        ITrade Trade { get; }
    }
}
