using System;
using System.Collections.Generic;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public partial class MarketViewModel : TextServiceViewModel, ILifeCycleViewModel, IDisposable, IMarketTradingMarketStatusEntity, IUpdatableViewModel<MarketDto>, IEquatable<MarketViewModel>
    {
        private readonly IMarketModel _marketModel;
        private IList<CurrencyDto> _availableTradingCurrencies;
        private bool _closed;
        private bool _expired;
        private MarketTradingState _tradingState;
        private bool _isCurrencySelectionEnabled;
        /// <summary>
        ///     Gets the underlying MarketModel type
        /// </summary>
        public IMarket Market {
            get { return _marketModel == null ? null : _marketModel.Market; }
        }
        /// <summary>
        ///     Gets or sets list of currencies that are possible to select as market's traded currency.
        /// </summary>
        public IList<CurrencyDto> AvailableTradingCurrencies
        {
            get { return _availableTradingCurrencies; }
            set
            {
                if(_availableTradingCurrencies.ListEquals(value))
                    return;

                _availableTradingCurrencies = value;
                RaisePropertyChanged(() => AvailableTradingCurrencies);
            }
        }

        /// <summary>
        ///     Gets or sets IsCurrencySelectionEnabled.
        /// </summary>
        public bool IsCurrencySelectionEnabled
        {
            get { return _isCurrencySelectionEnabled; }
            private set
            {
                if(_isCurrencySelectionEnabled == value)
                    return;

                _isCurrencySelectionEnabled = value;
                RaisePropertyChanged(() => IsCurrencySelectionEnabled);
            }
        }

        /// <summary>
        ///     Gets or sets whether the Market is closed
        /// </summary>
        public bool Closed {
            get { return _closed; }
            private set {
                if(value == _closed)
                    return;

                _closed = value;
                RaisePropertyChanged(() => Closed);
            }
        }

        /// <summary>
        ///     Gets or sets whether the Market has expired
        /// </summary>
        public bool Expired {
            get { return _expired; }
            private set {
                if(value == _expired)
                    return;

                _expired = value;
                RaisePropertyChanged(() => Expired);
            }
        }

        /// <summary>
        ///     Gets or sets the type of trading is it possible to perform on Market
        /// </summary>
        public MarketTradingState TradingState {
            get { return _tradingState; }
            private set {
                if(value == _tradingState)
                    return;

                _tradingState = value;
                RaisePropertyChanged(() => TradingState);
                InvokeTradingStateChanged();
            }
        }

        public event EventHandler TradingStateChanged;
        private void InvokeTradingStateChanged()
        {
            // Copying the delegate keeps the null check and the call on the same handler list if
            // another thread unsubscribes in between.
            EventHandler handler = TradingStateChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// With no underlying market, the result is computed from this view model and the price
        /// state. Otherwise the market's own flag is returned as is.
        /// </summary>
        public bool CanBookTrade { get { return Market == null ? MarketTradingStatusCalculator.CanBookTrade(this, Price.State) : Market.CanBookTrade; } }

        public int TradableDecimalPrecision
        {
            // Log10 of BetPer plus DecimalPlaces, truncated toward zero. BetPer 10 with
            // DecimalPlaces 2 gives 1 + 2 = 3. BetPer 0.5 with DecimalPlaces 2 gives 1.699, which
            // becomes 1. A BetPer of zero or below makes Log10 return negative infinity or NaN,
            // and converting either to int gives an unspecified value.
            get { return (int) (Math.Log10((double) BetPer) + DecimalPlaces); }
        }

        /// <summary>
        /// This uses the same fallback as CanBookTrade, but the computed result also requires
        /// AllowSimpleOrders.
        /// </summary>
        public bool CanPlaceOrder { get { return Market == null ? AllowSimpleOrders && MarketTradingStatusCalculator.CanPlaceOrder(this, Price.State) : Market.CanPlaceOrder; } }

        public bool CanPlaceLinkedOrder { get { return Market == null ? MarketTradingStatusCalculator.CanPlaceOrder(this, Price.State) : Market.CanPlaceLinkedOrder; } }

        /// <summary>
        /// marketModel must be non-null here, and its Market must be a MarketDto for the cast in
        /// the Setup call. All three model events are attached before Setup, and the trading
        /// currencies are copied only after Setup has finished.
        /// </summary>
        public MarketViewModel(IMarketModel marketModel, bool forceMarketBaseCurrencyForCfds, ITextService textService) : base(textService)
        {
            _marketModel = marketModel;
            _marketModel.MarketChanged += MarketOnMarketChanged;
            _marketModel.MarketRemoved += MarketOnMarketRemoved;
            _marketModel.PriceChanged += MarketOnPriceChanged;

            Setup((MarketDto) Market, forceMarketBaseCurrencyForCfds);

            AvailableTradingCurrencies = Market.AvailableTradingCurrencies;
        }

        private void Setup(MarketDto market, bool forceMarketBaseCurrencyForCfds)
        {
            // Price must exist before Update, because Update calls Price.Update and CustomUpdate
            // reads Price.State. Assigning through the setter also attaches PriceOnStateChanged.
            Price = new MarketPriceViewModel(market.Price);
            Update(market);
            // This runs after Update because it reads the MarketType set there. Selection is
            // disabled only for CFD markets when forceMarketBaseCurrencyForCfds is true.
            IsCurrencySelectionEnabled = MarketType != ProductType.CFD || !forceMarketBaseCurrencyForCfds;
        }

        private void CustomUpdate(MarketDto update) {
            Closed = update.Closed;
            Expired = update.Expired;

            // Closed and Expired are set first because the calculator is handed this view model
            // together with the current price state.
            ChangeTradingState();

            // These properties have no setters, so bindings learn of a change only through these
            // explicit notifications.
            RaisePropertyChangedForCalculatedProperties();
        }

        private void RaisePropertyChangedForCalculatedProperties()
        {
            RaisePropertyChanged(() => CanBookTrade);
            RaisePropertyChanged(() => CanPlaceLinkedOrder);
            RaisePropertyChanged(() => CanPlaceOrder);
        }

        private void ChangeTradingState() {
            MarketTradingStateChange change = MarketTradingStatusCalculator.GetTradingStateChange(this, Price.State, TradingState);
            TradingState = change.NewTradingState;
        }

        public event EventHandler<MarketRemovedEventArgs> MarketRemoved;

        private void OnPriceChanged(MarketPriceViewModel oldValue, MarketPriceViewModel newValue) {
            if(oldValue != null)
                oldValue.PropertyChanged -= PriceOnStateChanged;
            // Price must never be set to null, because the new value is subscribed without a
            // check. Detaching the old one keeps a replaced price from driving TradingState.
            newValue.PropertyChanged += PriceOnStateChanged;
        }

        protected virtual void MarketOnMarketChanged(object sender, MarketChangedEventArgs marketChangedEventArgs) {
            MarketDto changed = marketChangedEventArgs.Market;
            Update(changed);
        }

        protected void MarketOnMarketRemoved(object sender, MarketRemovedEventArgs marketRemovedEventArgs)
        {
            MarketDto removed = marketRemovedEventArgs.Market;
            // The final snapshot is applied before MarketRemoved is raised, so handlers see the
            // removed market's last state.
            Update(removed);

            EventHandler<MarketRemovedEventArgs> handler = MarketRemoved;
            if (handler != null)
                handler(this, marketRemovedEventArgs);
        }

        protected virtual void MarketOnPriceChanged(object sender, PriceChangedEventArgs priceChangedEventArgs) {
            MarketPriceDto changed = priceChangedEventArgs.Price;
            Price.Update(changed);
        }

        /// <summary>
        /// A change on the price view model re-evaluates TradingState only. CanBookTrade and the
        /// order flags are re-notified only when a market update arrives.
        /// </summary>
        private void PriceOnStateChanged(object sender, EventArgs e) {
            ChangeTradingState();
        }

        #region ILifeCycleViewModel

        public void OnStart() { }
        public void OnDisplayed() { }
        public void OnHidden() { }

        /// <summary>
        /// This stops price and market-change updates only. Removal is still delivered until
        /// Dispose.
        /// </summary>
        public void OnStop()
        {
            if (_marketModel != null) {
                _marketModel.PriceChanged -= MarketOnPriceChanged;
                _marketModel.MarketChanged -= MarketOnMarketChanged;
            }
        }

        public void Dispose()
        {
            if (_marketModel != null)
                _marketModel.MarketRemoved -= MarketOnMarketRemoved;
        }

        #endregion
    }
}
