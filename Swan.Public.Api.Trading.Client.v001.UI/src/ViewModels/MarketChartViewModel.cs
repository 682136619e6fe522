using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    /// <summary>
    /// View model that shows the chart of a market.
    /// </summary>
    public class MarketChartViewModel : TradingViewModelBase
    {
        /// <summary>
        /// Holds the chart address last loaded for the market; null until Start or the async load
        /// sets it.
        /// </summary>
        private string url;

        /// <summary>
        /// Initializes a new instance of the view model.
        /// </summary>
        /// <param name="viewModelService">Model service, exposes model access and navigation in models.</param>
        public MarketChartViewModel(IViewModelService viewModelService) : base(
            Markets.TradingEntityType.NotSpecified, viewModelService)
        {
        }

        /// <summary>
        /// Returns the chart title for the current market. Overrides the base behaviour.
        /// </summary>
        /// <value>A string representing the full title.</value>
        public override string Title
        {
            get
            {
                // Empty until a market is set, so a binding never sees a null title; the localised
                // "Chart" text is joined to the name with no separator.
                return MarketViewModel == null
                           ? string.Empty
                           : (TextSource.GetText("Chart") + MarketViewModel.Name);
            }
        }

        public string Url
        {
            get { return url; }
            set
            {
                url = value;
                // Raised on every set, even when the address is unchanged, so the view reloads the
                // chart each time.
                RaisePropertyChanged(() => Url);
            }
        }

        /// <summary>
        /// Setter for the market in the view model, which also loads the chart address.
        /// </summary>
        /// <param name="marketModel">Set the current market.</param>
        /// <returns>True if market configuration is complete; False if market should not be set in view model.</returns>
        protected override bool TrySetMarketModel(IMarketModel marketModel)
        {
            var result = base.TrySetMarketModel(marketModel);
            if (result)
            {
                RaisePropertyChanged(() => Title);
                // A handler is added on each successful set and never removed, so the title
                // follows later name changes.
                MarketViewModel.NameChanged += (sender, args) => RaisePropertyChanged(() => Title);
                // Loads the chart address off the calling thread and assigns it through Url so the
                // view is notified when it arrives.
                RunAsyncLoadTask(() => MarketViewModel.Market.Chart, s => Url = s);
            }
            return result;
        }

        /// <summary>
        /// Always valid here; this screen takes no limited-risk input.
        /// </summary>
        protected override bool AreLimitedRiskSettingsValid
        {
            get { return true; }
        }

        public override void Start()
        {
            base.Start();
            if (MarketViewModel != null)
            {
                // Reads the chart directly at start so a market set before Start shows its chart
                // without waiting for the async load.
                Url = MarketViewModel.Market.Chart;
            }
        }
    }
}
