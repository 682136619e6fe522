/*
 * Holds the editable values of a trade booking request (market, currency, quantity, price id, bid
 * and offer, stop, limit, trailing step, force-open and guaranteed-stop flags), validates them and
 * submits a trade whose quantity is signed by direction to the selected market. The guaranteed and
 * trailing stop options are read and written through a StopOrderStateMachine that is handed this
 * instance as its data source. Once a market model is accepted, the view model listens for the
 * market's booking response, then hides the progress dialogue, opens a response view and closes
 * itself; DoStop removes that listener. Init must run to wire the quantity and guaranteed-stop
 * handlers, and Update copies a TradeBookingRequestDto in through the setters so every changed
 * value raises its notifications. Equality and hashing compare the same eleven request values that
 * ToDto sends, not object identity.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.Validation;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public class TradeBookingRequestViewModel : TradingViewModelBase,
                                                IStopOrderStateMachineData,
                                                IUpdatableViewModel<TradeBookingRequestDto>,
                                                IEquatable<TradeBookingRequestViewModel>
    {
        /// <summary>
        /// Created in the internal constructor with this instance as its data source; the
        /// guaranteed and trailing flags and the limited-risk check all read or write through it.
        /// </summary>
        private readonly StopOrderStateMachine _stopOrderStateMachine;
        /// <summary>
        /// Comes from the constructor argument or, when that is null, from the shared text setting;
        /// it feeds both the validator and the automatic minimum stop distance in
        /// OnIsGuaranteedStopChanged.
        /// </summary>
        private readonly decimal? minNonGtdOrderDistanceSpreadFactor;

        private int _currencyId;
        private decimal? _quantity;
        private long _priceId;
        private decimal _bookingBid;
        private decimal _bookingOffer;
        private decimal? _stopDistance;
        private decimal? _limitDistance;
        private decimal? _trailingStep;
        private bool _forceOpen;
        private bool _isGuaranteedStop;

        public bool GuaranteedEnabled
        {
            get { return _stopOrderStateMachine.GuaranteedEnabled; }
        }

        public bool TrailingEnabled
        {
            get { return _stopOrderStateMachine.TrailingEnabled; }
        }

        public bool TrailingStepEnabled
        {
            get { return _stopOrderStateMachine.TrailingStepEnabled; }
        }

        public bool IsGuaranteed
        {
            get
            {
                return _stopOrderStateMachine.IsGuaranteed;
            }
            set
            {
                _stopOrderStateMachine.IsGuaranteed = value;
            }
        }

        public bool IsTrailing
        {
            get
            {
                return _stopOrderStateMachine.IsTrailing;
            }
            set
            {
                _stopOrderStateMachine.IsTrailing = value;
            }
        }

        /// <summary>
        /// Read from the shared settings on every get, so the force-open option shows unless the
        /// "DisableForceOpen" setting is true.
        /// </summary>
        public bool ForceOpenVisible
        {
            get
            {
                return !SharedTextSource.GetBoolSetting("DisableForceOpen");
            }
        }

        /// <summary>
        /// Subscribed in Init; pushes the new quantity into the market's band so market-side values
        /// follow the size being booked, and does nothing while no market is set.
        /// </summary>
        private void OnQuantityChanged(object sender, EventArgs eventArgs)
        {
            if (MarketViewModel.Market != null)
            {
                MarketViewModel.Market.SetBand(Quantity);
            }
        }

        /// <summary>
        /// Goes through the internal constructor with no market, no language binder and no spread
        /// factor, so the validator uses TextSource and the factor is parsed from the shared
        /// setting.
        /// </summary>
        public TradeBookingRequestViewModel(IViewModelService viewModelService)
            : this(null, viewModelService, null, null)
        {
        }

        internal TradeBookingRequestViewModel(MarketViewModel marketViewModel, IViewModelService viewModelService, IMvxLanguageBinder languageBinder, decimal? minNonGtdOrderDistanceSpreadFactor)
            : this(marketViewModel, TradingEntityType.Trade, viewModelService)
        {
            // Only this constructor creates the state machine and the Validator; the protected
            // internal constructor alone leaves both unset.
            _stopOrderStateMachine = new StopOrderStateMachine(this, false);

            if (languageBinder == null)
            {
                languageBinder = TextSource;
            }

            if (!minNonGtdOrderDistanceSpreadFactor.HasValue)
            {
                // Parsed with the invariant culture so a setting such as "0.5" reads the same on
                // any device locale; text that is not a decimal throws FormatException here.
                minNonGtdOrderDistanceSpreadFactor = decimal.Parse(SharedTextSource.GetText("MinNonGtdOrderDistanceSpreadFactor"), CultureInfo.InvariantCulture);
            }

            this.minNonGtdOrderDistanceSpreadFactor = minNonGtdOrderDistanceSpreadFactor;
            // The factor is certain to have a value at this point because the null case was filled
            // in just above.
            Validator = new TradeBookingRequestViewModelValidator(languageBinder, minNonGtdOrderDistanceSpreadFactor.Value);
        }

        protected internal TradeBookingRequestViewModel(MarketViewModel marketViewModel, TradingEntityType tradingEntityType, IViewModelService viewModelService)
            : base(marketViewModel, tradingEntityType, viewModelService)
        {
        }

        /// <summary>
        /// The handlers are attached only here, so the view model must be initialised before
        /// quantity or guaranteed-stop changes take effect on the market or stop distance.
        /// </summary>
        public override void Init(TradeDirection direction)
        {
            base.Init(direction);

            QuantityChanged += OnQuantityChanged;
            IsGuaranteedStopChanged += OnIsGuaranteedStopChanged;
        }

        /// <summary>
        /// When the guaranteed flag (as held by the state machine) is on and the user has not
        /// entered a stop distance, fills in the minimum stop distance from
        /// OrderMinimumDistanceCalculator; an existing distance is left untouched.
        /// </summary>
        private void OnIsGuaranteedStopChanged(object sender, EventArgs e)
        {
            if (IsGuaranteed)
            {
                if (!StopDistance.HasValue)
                {
                    var orderDirection = MarketBuySellViewModel.Direction;
                    // A Buy order passes its direction through unchanged; any other direction is
                    // passed through OrderMinimumDistanceCalculator.Opposite before the minimum is
                    // calculated.
                    var invertedDirection = orderDirection == TradeDirection.Buy ? orderDirection : OrderMinimumDistanceCalculator.Opposite(orderDirection);
                    // The spread factor falls back to 0 when the field was never set, which
                    // happens when only the protected internal constructor ran.
                    StopDistance = OrderMinimumDistanceCalculator.CalculateMinStopDistance(MarketViewModel, IsGuaranteed, minNonGtdOrderDistanceSpreadFactor ?? 0, invertedDirection, null);
                }
            }
        }

        /// <summary>
        /// After the base accepts the market, the existing quantity (if any) is applied to the
        /// market band, the booking-response listener is attached and the currency is reset to the
        /// market's default trading currency, which raises CurrencyIdChanged if it differs.
        /// </summary>
        protected override bool TrySetMarketModel(IMarketModel marketModel)
        {
            var result = base.TrySetMarketModel(marketModel);

            if (result)
            {
                if (Quantity.HasValue)
                {
                    MarketViewModel.Market.SetBand(Quantity);
                }

                MarketViewModel.Market.TradeBookingResponseReceived += MarketOnTradeBookingResponseReceived;

                CurrencyId = MarketViewModel.Market.DefaultTradingCurrency.Id;
            }

            return result;
        }

        /// <summary>
        /// Delegates to the state machine so the base class judges the guaranteed and trailing
        /// settings by the same state the UI toggles.
        /// </summary>
        protected override bool AreLimitedRiskSettingsValid
        {
            get
            {
                return _stopOrderStateMachine.AreLimitedRiskSettingsValid;
            }
        }

        /// <summary>
        /// Detaches the booking-response listener added in TrySetMarketModel before the base stops;
        /// the null-conditional check covers a view model that never had a market.
        /// </summary>
        public override void DoStop()
        {
            if (MarketViewModel?.Market != null)
            {
                MarketViewModel.Market.TradeBookingResponseReceived -= MarketOnTradeBookingResponseReceived;
            }
            base.DoStop();
        }

        /// <summary>
        /// An invalid request publishes its validation errors and returns before any progress
        /// dialogue is shown; a valid one shows the "Booking" progress text, which
        /// MarketOnTradeBookingResponseReceived later hides.
        /// </summary>
        public virtual void Submit()
        {
            Validate();

            if (!IsValid)
            {
                MessengerService.Messenger.Publish(new ValidationMessage(this, ValidationErrorMessages.ToErrorMessage()));
                return;
            }

            RequestShowProgressDialogue(TextSource.GetText("Booking"));
            SubmitBookingAsync(SubmitTrade);
        }

        /// <summary>
        /// Relies on Quantity having a value, since Quantity.Value throws InvalidOperationException
        /// on null.
        /// </summary>
        private BookingRequestAcknowledgementDto SubmitTrade()
        {
            var quantity = Quantity.Value;
            // The sign carries the direction: a quantity of 5 is sent as 5 for Buy and as -5 for
            // any other direction.
            quantity = MarketBuySellViewModel.Direction == TradeDirection.Buy ? quantity : -quantity;
            // The price passed is the market's current Price, and the remaining values are sent as
            // currently held by this view model.
            return MarketViewModel.Market.SubmitTrade(quantity, CurrencyId, MarketViewModel.Market.Price, StopDistance, LimitDistance, TrailingStep, ForceOpen, IsGuaranteedStop);
        }

        /// <summary>
        /// A new session command is built on each get; its can-execute state is read from
        /// CanSubmitBooking each time it is evaluated.
        /// </summary>
        public System.Windows.Input.ICommand SubmitCommand
        {
            get
            {
                return ViewModelService.CreateSessionCommand(Submit, () => CanSubmitBooking);
            }
        }

        /// <summary>
        /// Hides the progress dialogue first, then opens the response view with the response
        /// serialised to JSON as its navigation parameter, and finally tries to close this view
        /// with the response's rejection reason.
        /// </summary>
        protected void MarketOnTradeBookingResponseReceived(object sender, TradeBookingResponseEventArgs tradeBookingResponseEventArgs)
        {
            RequestHideProgressDialogue();
            var response = tradeBookingResponseEventArgs.TradeBookingResponse;
            ShowViewModel<TradeBookingResponseViewModel>(new { tradeBookingResponse = response.ToJson() });
            TryClose(response.RejectionReason);
        }

        /// <summary>
        /// Each value goes through its setter, so only changed values raise PropertyChanged and
        /// their Changed event; setting Quantity triggers the market band update, and
        /// IsGuaranteedStop comes last so its handler sees the StopDistance already copied from the
        /// DTO.
        /// </summary>
        public virtual void Update(TradeBookingRequestDto update)
        {
            MarketId = update.MarketId;
            CurrencyId = update.CurrencyId;
            Quantity = update.Quantity;
            PriceId = update.PriceId;
            BookingBid = update.BookingBid;
            BookingOffer = update.BookingOffer;
            StopDistance = update.StopDistance;
            LimitDistance = update.LimitDistance;
            TrailingStep = update.TrailingStep;
            ForceOpen = update.ForceOpen;
            IsGuaranteedStop = update.IsGuaranteedStop;
        }

        /// <summary>
        /// The CurrencyId property
        /// </summary>
        public int CurrencyId
        {
            get
            {
                return _currencyId;
            }
            set
            {
                // Assigning the same value raises nothing; a change raises PropertyChanged before
                // the CurrencyIdChanged event, the same order every property below uses.
                if (value != _currencyId)
                {
                    _currencyId = value;
                    RaisePropertyChanged(() => CurrencyId);
                    InvokeCurrencyIdChanged();
                }
            }
        }

        /// <summary>
        /// The CurrencyIdChanged event
        /// </summary>
        public event EventHandler CurrencyIdChanged;

        /// <summary>
        /// Invokes the CurrencyIdChanged event
        /// </summary>
        private void InvokeCurrencyIdChanged()
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot cause a NullReferenceException; every Invoke method below
            // does the same.
            var handler = CurrencyIdChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The Quantity property
        /// </summary>
        public decimal? Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                // Nullable comparison treats null as different from any number, so clearing the
                // quantity or entering the first one both count as changes and notify.
                if (value != _quantity)
                {
                    _quantity = value;
                    RaisePropertyChanged(() => Quantity);
                    InvokeQuantityChanged();
                }
            }
        }

        /// <summary>
        /// The QuantityChanged event
        /// </summary>
        public event EventHandler QuantityChanged;

        /// <summary>
        /// Invokes the QuantityChanged event
        /// </summary>
        private void InvokeQuantityChanged()
        {
            var handler = QuantityChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The PriceId property
        /// </summary>
        public long PriceId
        {
            get
            {
                return _priceId;
            }
            set
            {
                if (value != _priceId)
                {
                    // Distinguishes the price this request refers to; set through Update from the
                    // DTO.
                    _priceId = value;
                    RaisePropertyChanged(() => PriceId);
                    InvokePriceIdChanged();
                }
            }
        }

        /// <summary>
        /// The PriceIdChanged event
        /// </summary>
        public event EventHandler PriceIdChanged;

        /// <summary>
        /// Invokes the PriceIdChanged event
        /// </summary>
        private void InvokePriceIdChanged()
        {
            var handler = PriceIdChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The BookingBid property
        /// </summary>
        public decimal BookingBid
        {
            get
            {
                return _bookingBid;
            }
            set
            {
                // Decimal comparison is by value, so assigning 1.50 when the field holds 1.5 is
                // not a change and raises nothing.
                if (value != _bookingBid)
                {
                    _bookingBid = value;
                    RaisePropertyChanged(() => BookingBid);
                    InvokeBookingBidChanged();
                }
            }
        }

        /// <summary>
        /// The BookingBidChanged event
        /// </summary>
        public event EventHandler BookingBidChanged;

        /// <summary>
        /// Invokes the BookingBidChanged event
        /// </summary>
        private void InvokeBookingBidChanged()
        {
            var handler = BookingBidChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The BookingOffer property
        /// </summary>
        public decimal BookingOffer
        {
            get
            {
                return _bookingOffer;
            }
            set
            {
                if (value != _bookingOffer)
                {
                    _bookingOffer = value;
                    RaisePropertyChanged(() => BookingOffer);
                    InvokeBookingOfferChanged();
                }
            }
        }

        /// <summary>
        /// The BookingOfferChanged event
        /// </summary>
        public event EventHandler BookingOfferChanged;

        /// <summary>
        /// Invokes the BookingOfferChanged event
        /// </summary>
        private void InvokeBookingOfferChanged()
        {
            var handler = BookingOfferChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The StopDistance property
        /// </summary>
        public decimal? StopDistance
        {
            get
            {
                return _stopDistance;
            }
            set
            {
                // Assignments here also come from OnIsGuaranteedStopChanged, whose automatic
                // minimum distance raises this same notification chain.
                if (value != _stopDistance)
                {
                    _stopDistance = value;
                    RaisePropertyChanged(() => StopDistance);
                    InvokeStopDistanceChanged();
                }
            }
        }

        /// <summary>
        /// The StopDistanceChanged event
        /// </summary>
        public event EventHandler StopDistanceChanged;

        /// <summary>
        /// Invokes the StopDistanceChanged event
        /// </summary>
        private void InvokeStopDistanceChanged()
        {
            var handler = StopDistanceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The LimitDistance property
        /// </summary>
        public decimal? LimitDistance
        {
            get
            {
                return _limitDistance;
            }
            set
            {
                if (value != _limitDistance)
                {
                    _limitDistance = value;
                    RaisePropertyChanged(() => LimitDistance);
                    InvokeLimitDistanceChanged();
                }
            }
        }

        /// <summary>
        /// The LimitDistanceChanged event
        /// </summary>
        public event EventHandler LimitDistanceChanged;

        /// <summary>
        /// Invokes the LimitDistanceChanged event
        /// </summary>
        private void InvokeLimitDistanceChanged()
        {
            var handler = LimitDistanceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The TrailingStep property
        /// </summary>
        public decimal? TrailingStep
        {
            get
            {
                return _trailingStep;
            }
            set
            {
                if (value != _trailingStep)
                {
                    _trailingStep = value;
                    RaisePropertyChanged(() => TrailingStep);
                    InvokeTrailingStepChanged();
                }
            }
        }

        /// <summary>
        /// The TrailingStepChanged event
        /// </summary>
        public event EventHandler TrailingStepChanged;

        /// <summary>
        /// Invokes the TrailingStepChanged event
        /// </summary>
        private void InvokeTrailingStepChanged()
        {
            var handler = TrailingStepChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The ForceOpen property
        /// </summary>
        public bool ForceOpen
        {
            get
            {
                return _forceOpen;
            }
            set
            {
                if (value != _forceOpen)
                {
                    _forceOpen = value;
                    RaisePropertyChanged(() => ForceOpen);
                    InvokeForceOpenChanged();
                }
            }
        }

        /// <summary>
        /// The ForceOpenChanged event
        /// </summary>
        public event EventHandler ForceOpenChanged;

        /// <summary>
        /// Invokes the ForceOpenChanged event
        /// </summary>
        private void InvokeForceOpenChanged()
        {
            var handler = ForceOpenChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The IsGuaranteedStop property
        /// </summary>
        public bool IsGuaranteedStop
        {
            get
            {
                return _isGuaranteedStop;
            }
            set
            {
                // Handlers of IsGuaranteedStopChanged include OnIsGuaranteedStopChanged once Init
                // has run, so a change here may also set StopDistance.
                if (value != _isGuaranteedStop)
                {
                    _isGuaranteedStop = value;
                    RaisePropertyChanged(() => IsGuaranteedStop);
                    InvokeIsGuaranteedStopChanged();
                }
            }
        }

        /// <summary>
        /// The IsGuaranteedStopChanged event
        /// </summary>
        public event EventHandler IsGuaranteedStopChanged;

        /// <summary>
        /// Invokes the IsGuaranteedStopChanged event
        /// </summary>
        private void InvokeIsGuaranteedStopChanged()
        {
            var handler = IsGuaranteedStopChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Uses the same eleven values that Equals compares; Quantity.Value throws
        /// InvalidOperationException when no quantity has been entered.
        /// </summary>
        public TradeBookingRequestDto ToDto()
        {
            var dto = new TradeBookingRequestDto(MarketId, CurrencyId, Quantity.Value, PriceId, BookingBid, BookingOffer, StopDistance, LimitDistance, TrailingStep, ForceOpen, IsGuaranteedStop);
            return dto;
        }

        /// <summary>Determines whether the specified <see cref="TradeBookingRequestViewModel" />, is equal to this instance.</summary>
        /// <param name="other">The <see cref="TradeBookingRequestViewModel" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="TradeBookingRequestViewModel" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(TradeBookingRequestViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Nullable members match when both are null or both hold equal values, and decimals
            // compare by value, so 2.0 and 2.00 are equal.
            return MarketId == other.MarketId && CurrencyId == other.CurrencyId && Quantity == other.Quantity && PriceId == other.PriceId && BookingBid == other.BookingBid && BookingOffer == other.BookingOffer && StopDistance == other.StopDistance && LimitDistance == other.LimitDistance && TrailingStep == other.TrailingStep && ForceOpen == other.ForceOpen && IsGuaranteedStop == other.IsGuaranteedStop;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact runtime type keeps an instance of a derived view model from
            // equalling a base instance with the same values.
            if (obj.GetType() != GetType()) return false;
            return Equals((TradeBookingRequestViewModel)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Unchecked lets the repeated multiply by 397 wrap on overflow instead of throwing.
            unchecked
            {
                // Each step multiplies the running value by 397 and XORs the next member: MarketId
                // 1 and CurrencyId 2 give 1 * 397 = 397, then 397 ^ 2 = 399, and the remaining
                // members fold in the same way.
                var hashCode = MarketId;
                hashCode = (hashCode * 397) ^ CurrencyId;
                hashCode = (hashCode * 397) ^ Quantity.GetHashCode();
                hashCode = (hashCode * 397) ^ PriceId.GetHashCode();
                hashCode = (hashCode * 397) ^ BookingBid.GetHashCode();
                hashCode = (hashCode * 397) ^ BookingOffer.GetHashCode();
                hashCode = (hashCode * 397) ^ StopDistance.GetHashCode();
                hashCode = (hashCode * 397) ^ LimitDistance.GetHashCode();
                hashCode = (hashCode * 397) ^ TrailingStep.GetHashCode();
                hashCode = (hashCode * 397) ^ ForceOpen.GetHashCode();
                hashCode = (hashCode * 397) ^ IsGuaranteedStop.GetHashCode();
                return hashCode;
            }
        }
    }
}
