/*
 * Base for models tied to a market model: the constructor subscribes to the market model's removal
 * and to its market's disposing event. Removal calls the subclass's DoDispose, while market
 * disposal only removes both subscriptions.
 */
using Swan.Public.Api.Trading.Client.v001.Markets;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    public abstract class TradingModelObject : ModelObject, ITradingModelObject
    {
        public IMarketModel MarketModel { get; private set; }

        protected TradingModelObject(IMarketModel marketModel, IErrorReportingService errorReportingService) : base(errorReportingService)
        {
            MarketModel = marketModel;

            MarketModel.MarketRemoved += MarketModelOnMarketRemoved;
            MarketModel.Market.MarketDisposing += MarketOnMarketDisposing;
        }

        private void MarketModelOnMarketRemoved(object sender, MarketRemovedEventArgs marketRemovedEventArgs)
        {
            // The link to Market has gone so clear down as will not receive any further updates
            DoDispose();
        }

        /// <summary>
        /// Unsubscribing stops this object hearing from that market; unlike removal, it does not
        /// call DoDispose.
        /// </summary>
        private void MarketOnMarketDisposing(object sender, MarketDisposingEventArgs marketDisposingEventArgs)
        {
            MarketModel.Market.MarketDisposing -= MarketOnMarketDisposing;
            MarketModel.MarketRemoved -= MarketModelOnMarketRemoved;
        }
    }
}
