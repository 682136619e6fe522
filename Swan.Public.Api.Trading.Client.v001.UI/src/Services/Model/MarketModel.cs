/*
 * Wraps a single market and re-raises its market, removal and price events with this model as the
 * sender, so UI code can hold the model instead of the market. The four handlers are attached in
 * the constructor and detached together when the market raises MarketDisposing, which also clears
 * IsValid. A removal notice is passed on to listeners first and then triggers DoDispose, which
 * disposes the market only if the model is still valid.
 */
using Swan.Public.Api;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Prices;
using System;

using Swan.Api.Client;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    public class MarketModel
        : ModelObject,
            IMarketModel
    {
        #region Constructors

        public MarketModel(IMarket market, IErrorReportingService errorReportingService
          )
            : base(errorReportingService)
        {
            Market = market;
            Market.MarketChanged += MarketOnMarketChanged;
            Market.MarketRemoved += MarketOnMarketRemoved;
            Market.PriceChanged += MarketOnPriceChanged;
            Market.MarketDisposing += MarketOnMarketDisposing;
            IsValid = true;
        }

        #endregion

        #region Private Methods

        private void MarketOnMarketChanged(object sender, MarketChangedEventArgs marketChangedEventArgs)
        {
            // The null check skips raising when no listener is attached; the market's event
            // arguments are passed on unchanged.
            if (MarketChanged != null)
                MarketChanged(this, marketChangedEventArgs);
        }

        private void MarketOnMarketRemoved(object sender, MarketRemovedEventArgs marketRemovedEventArgs)
        {
            if (MarketRemoved != null)
                MarketRemoved(this, marketRemovedEventArgs);
            // Listeners see the removal before the market is disposed; if MarketDisposing has
            // already cleared IsValid, this call does nothing.
            DoDispose();
        }

        private void MarketOnPriceChanged(object sender, PriceChangedEventArgs priceChangedEventArgs)
        {
            if (PriceChanged != null)
                PriceChanged(this, priceChangedEventArgs);
        }

        private void MarketOnMarketDisposing(object sender, MarketDisposingEventArgs marketDisposingEventArgs)
        {
            // Cleared first so that a later DoDispose, including one triggered by removal, leaves
            // the disposing market alone.
            IsValid = false;
            Market.MarketDisposing -= MarketOnMarketDisposing;
            Market.PriceChanged -= MarketOnPriceChanged;
            Market.MarketRemoved -= MarketOnMarketRemoved;
            Market.MarketChanged -= MarketOnMarketChanged;
        }

        #endregion

        #region IMarketModel Implementation

        #region Public Properties

        public IMarket Market { get; private set; }

        #endregion

        #region Events

        public event EventHandler<MarketChangedEventArgs> MarketChanged;
        public event EventHandler<MarketRemovedEventArgs> MarketRemoved;
        public event EventHandler<PriceChangedEventArgs> PriceChanged;

        #endregion Events

        #endregion IMarketModel Implementation

        /// <summary>
        /// Guarded by IsValid, so a market that has already raised MarketDisposing is not disposed
        /// from here.
        /// </summary>
        public override void DoDispose()
        {
            if(IsValid)
            Market.Dispose();
        }
    }
}
