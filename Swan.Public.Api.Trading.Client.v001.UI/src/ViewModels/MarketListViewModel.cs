using System.Collections.Generic;
using System.Windows.Input;
using Swan.Public.Api.Trading.Client.v001.MarketLists;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    /// <summary>
    /// The markets of one market list with live prices. Selecting a market opens its trading
    /// screen.
    /// </summary>
    public class MarketListViewModel : TradingEntityListViewModel<int, MarketSummaryDto, MarketSummaryViewModel, MarketListCollectionChangedEventArgs, MarketSummaryChangedEventArgs>
    {
        private List<MarketListIdDto> _navigationList;
        private IMarketListModel _marketListModel;

        public MarketListViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }

        /// <summary>
        /// navigation is the JSON path of list ids that leads to the list.
        /// </summary>
        public void Init(string navigation)
        {
            // The same id list serves both the cached lookup and the load in DoStart.
            _navigationList = navigation.FromJson<List<MarketListIdDto>>();
        }

        protected override MarketSummaryViewModel CreateViewModel(MarketSummaryDto value)
        {
            return new MarketSummaryViewModel(value, TextService);
        }

        public override void DoStart()
        {
            base.DoStart();

            // Each DoStart fetches the model and subscribes again. DoStop's unsubscribe keeps
            // handlers from doubling across restarts.
            TryLoadAsync(LoadMarketListModel, TryGetMarketListModel, SetMarketListModel, "ProgressMessage");
        }

        public override void DoStop()
        {
            // The model is still null when DoStop comes before the load has set it, or when the
            // load produced null.
            if (_marketListModel != null)
            {
                _marketListModel.PriceChanged -= MarketListModelOnPriceChanged;
                _marketListModel.ValueChanged -= MarketListModelOnValueChanged;
                _marketListModel.CollectionChanged -= MarketListModelOnCollectionChanged;
            }

            // Handlers are removed before base.DoStop, so no model event reaches a stopped list.
            base.DoStop();
        }

        private bool TryGetMarketListModel(out IMarketListModel marketListModel)
        {
            return ViewModelService.MarketNavigationService.TryGetMarketListModel(_navigationList, out marketListModel);
        }

        private IMarketListModel LoadMarketListModel()
        {
            return ViewModelService.MarketNavigationService.GetMarketList(_navigationList);
        }

        private void SetMarketListModel(IMarketListModel marketListModel)
        {
            // A null result leaves any earlier model and its subscriptions as they were.
            if (marketListModel == null)
                return;

            _marketListModel = marketListModel;
            // The rows are built from the model before subscribing, so the events only carry later
            // changes.
            SetCollection(_marketListModel);
            // Price updates are stored by the model without a ValueChanged, so they are followed
            // through PriceChanged.
            _marketListModel.CollectionChanged += MarketListModelOnCollectionChanged;
            _marketListModel.ValueChanged += MarketListModelOnValueChanged;
            _marketListModel.PriceChanged += MarketListModelOnPriceChanged;
        }

        private void MarketListModelOnCollectionChanged(object sender, MarketListCollectionChangedEventArgs marketListCollectionChangedEventArgs)
        {
            var market = marketListCollectionChangedEventArgs.Market;
            // Rows are keyed by market Id, the int key of the base list.
            OnCollectionChanged(market.Id, market, marketListCollectionChangedEventArgs.Action);
        }

        private void MarketListModelOnValueChanged(object sender, MarketSummaryChangedEventArgs marketSummaryChangedEventArgs)
        {
            var market = marketSummaryChangedEventArgs.Market;
            OnValueChanged(market.Id, market);
        }

        private void MarketListModelOnPriceChanged(object sender, PriceSummaryChangedEventArgs priceSummaryChangedEventArgs)
        {
            var market = priceSummaryChangedEventArgs.Market;
            // The price event carries the whole market summary, so the row is refreshed as a value
            // change.
            OnValueChanged(market.Id, market);
        }

        /// <summary>
        /// The cached market model is tried first and loading is the fallback.
        /// </summary>
        public void SelectMarket(MarketSummaryViewModel marketSummaryViewModel)
        {
            // Only the Id is captured for the load, not the row view model.
            var marketId = marketSummaryViewModel.Id;
            TryLoadAsync(
                () => LoadModel(() => ViewModelService.MarketService.GetMarketModel(marketId), false),
                (out IMarketModel marketModel) => ViewModelService.MarketService.TryGetMarketModel(marketId, out marketModel),
                SetMarketModel, "LoadingMarketProgressMessage", SharedTextSource, false);
        }

        private void SetMarketModel(IMarketModel marketModel)
        {
            if (marketModel == null)
                return;

            // The trading screen opens with no preset trade direction.
            ShowViewModel<TradingViewModel>(new { marketId = marketModel.Market.Id, direction = TradeDirection.None });
        }

        public ICommand SelectMarketCommand
        {
            // Each read builds a new command. Selection runs only while the session is connected
            // and not reconnecting.
            get { return ViewModelService.CreateSessionCommand<MarketSummaryViewModel>(SelectMarket); }
        }
    }
}
