/*
 * Shows the open trades as a list of TradeViewModel items, each built with the currency found by
 * the trade's CurrencyId. Starting loads the open-trades collection through TryLoadAsync.
 * SetOpenTrades hands that collection to the base list and subscribes to its CollectionChanged and
 * ValueChanged events, which are forwarded to the base class keyed by InstructionIdentifier;
 * stopping detaches those handlers. Selecting a trade loads its trade model the same way and, if
 * its market model passes IsMarketModelValid, opens EditTradeViewModel for that trade.
 */
using System;
using System.Windows.Input;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public class TradesViewModel : TradingEntityListViewModel<InstructionIdentifierDto, TradeDto, TradeViewModel, TradesCollectionChangedEventArgs, TradeChangedEventArgs>
    {
        #region Constructor

        public TradesViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }

        #endregion

        #region CreateViewModel

        protected override TradeViewModel CreateViewModel(TradeDto value)
        {
            return new TradeViewModel(value,
                                ViewModelService.ClientService.Configuration.Currencies[value.CurrencyId],
                                TextService);
        }

        #endregion
        private ITradesCollection _tradesCollection;
        #region Methods

        public override void DoStart()
        {
            // The base class starts before the load begins.
            base.DoStart();

            AsyncLoad();
        }

        public override void DoStop()
        {
            // The collection is still null when stop comes before a load has delivered one, so
            // there is nothing to detach.
            if (_tradesCollection != null)
            {
                _tradesCollection.ValueChanged -= TradesCollectionOnValueChanged;
                _tradesCollection.CollectionChanged -= TradesCollectionOnCollectionChanged;
            }

            base.DoStop();
        }

        /// <summary>
        /// Asyncronously loads the data.
        /// </summary>
        protected virtual void AsyncLoad()
        {
            // Passes the loader, the try-get, the consumer of the result and the text key of the
            // progress message.
            TryLoadAsync(LoadOpenTrades, TryGetOpenTrades, SetOpenTrades, "ProgressMessage");
        }

        #region Load Open Trades

        protected bool TryGetOpenTrades(out ITradesCollection openTrades)
        {
            return ViewModelService.TradingService.TryGetOpenTrades(out openTrades);
        }

        protected ITradesCollection LoadOpenTrades()
        {
            return LoadModel(() => ViewModelService.TradingService.GetOpenTrades());
        }

        private void SetOpenTrades(ITradesCollection openTrades)
        {
            // No content? Do nothing
            if (openTrades == null)
                return;

            // The loaded collection is used, so handlers attach to that instance.
            _tradesCollection = openTrades;
            // Handlers are added after SetCollection, so changes are forwarded only once the base
            // list holds this collection.
            SetCollection(_tradesCollection);
            _tradesCollection.CollectionChanged += TradesCollectionOnCollectionChanged;
            _tradesCollection.ValueChanged += TradesCollectionOnValueChanged;
        }

        private void TradesCollectionOnCollectionChanged(object sender, TradesCollectionChangedEventArgs tradesCollectionChangedEventArgs)
        {
            var trade = tradesCollectionChangedEventArgs.Trade;
            // Forwards the trade keyed by its InstructionIdentifier, together with the action the
            // collection reported.
            OnCollectionChanged(trade.InstructionIdentifier, trade, tradesCollectionChangedEventArgs.Action);
        }

        private void TradesCollectionOnValueChanged(object sender, TradeChangedEventArgs tradeChangedEventArgs)
        {
            // Raise the value changed event
            var trade = tradeChangedEventArgs.Trade;
            OnValueChanged(trade.InstructionIdentifier, trade);
        }

        #endregion
        #endregion

        #region Commands
        /// <summary>
        /// Loads the selected trade's model through TryLoadAsync and passes it to SetTradeModel,
        /// with the progress text key looked up in SharedTextSource. The try-get lambda types its
        /// out parameter explicitly, which C# requires for lambdas with out parameters.
        /// </summary>
        public void SelectTrade(TradeViewModel tradeViewModel)
        {
            // Get the content model and validate it
            TryLoadAsync(() => LoadTradeModel(tradeViewModel), (out ITradeModel tradeModel) => TryGetTradeModel(tradeViewModel, out tradeModel), SetTradeModel, "LoadingPositionProgressMessage", SharedTextSource);
        }

        protected virtual bool TryGetTradeModel(TradeViewModel tradeViewModel, out ITradeModel tradeModel)
        {
            return ViewModelService.TradingService.TryGetTradeModel(tradeViewModel.InstructionIdentifier, out tradeModel);
        }

        protected virtual ITradeModel LoadTradeModel(TradeViewModel tradeViewModel)
        {
            // Passes closeOnError: false, while LoadOpenTrades leaves that argument out.
            return LoadModel(() => ViewModelService.TradingService.GetTradeModel(tradeViewModel.InstructionIdentifier), closeOnError: false);
        }

        private void SetTradeModel(ITradeModel tradeModel)
        {
            // No content? Do nothing
            if (tradeModel == null)
                return;

            // Stops without navigating when the market model fails IsMarketModelValid for a trade.
            if (!IsMarketModelValid(tradeModel.MarketModel, TradingEntityType.Trade))
                return;

            var marketId = tradeModel.MarketModel.Market.Id;
            // Navigation parameters go in an anonymous object: the market id, TradeDirection.None
            // and the trade's surrogate id.
            ShowViewModel<EditTradeViewModel>(new { marketId, direction = TradeDirection.None, tradeSurrogateId = tradeModel.Trade.InstructionIdentifier.SurrogateId });
        }
        #endregion
        #region Commands

        public ICommand SelectTradeCommand
        {
            // Each read of the property creates a new session command bound to SelectTrade.
            get { return ViewModelService.CreateSessionCommand<TradeViewModel>(SelectTrade); }
        }
        #endregion
    }
}
