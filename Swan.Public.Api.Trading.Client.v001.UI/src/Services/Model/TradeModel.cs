using System;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Trades;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    /// <summary>
    /// Relays trade changes and closure, and disposes the trade once the trade closes or its market
    /// is disposed.
    /// </summary>
    public class TradeModel : TradingModelObject, ITradeModel
    {
        public ITrade Trade { get; private set; }

        public TradeModel(IMarketModel marketModel, ITrade trade, IErrorReportingService errorReportingService) : base(marketModel, errorReportingService)
        {
            Trade = trade;

            MarketModel.Market.MarketDisposing += MarketOnMarketDisposing;
            Trade.TradeChanged += TradeOnTradeChanged;
            Trade.TradeClosed += TradeOnTradeClosed;
            Trade.TradeDisposing += TradeOnTradeDisposing;
            // DoDispose disposes the trade only while IsValid is set. Once TradeDisposing has
            // cleared it, a later DoDispose from the market leaves the trade alone.
            IsValid = true;
        }

        private void MarketOnMarketDisposing(object sender, MarketDisposingEventArgs marketDisposingEventArgs)
        {
            DoDispose();
        }

        private void TradeOnTradeChanged(object sender, TradeChangedEventArgs tradeChangedEventArgs)
        {
            var handler = TradeChanged;
            if (handler != null)
            {
                handler(this, tradeChangedEventArgs);
            }
        }

        private void TradeOnTradeClosed(object sender, TradeClosedEventArgs tradeClosedEventArgs)
        {
            var handler = TradeClosed;
            if (handler != null)
            {
                handler(this, tradeClosedEventArgs);
            }

            // Closure is relayed first, so TradeClosed handlers run before the trade is disposed.
            DoDispose();
        }

        private void TradeOnTradeDisposing(object sender, TradeDisposingEventArgs tradeDisposingEventArgs)
        {
            // This is cleared before unhooking, so a DoDispose reached from here no longer
            // disposes the trade.
            IsValid = false;

            Trade.TradeDisposing -= TradeOnTradeDisposing;
            Trade.TradeClosed -= TradeOnTradeClosed;
            Trade.TradeChanged -= TradeOnTradeChanged;
        }

        public override void DoDispose()
        {
            if (IsValid)
            {
                Trade.Dispose();
            }
        }

        public event EventHandler<TradeChangedEventArgs> TradeChanged;
        public event EventHandler<TradeClosedEventArgs> TradeClosed;
    }
}
