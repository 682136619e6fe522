using System;
using System.Globalization;
using System.Windows.Input;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.Utilities;
using Swan.Public.Api.Trading.Client.v001.UI.Validation;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    /// <summary>
    /// View model for a price-triggered order. Every editable field raises PropertyChanged and its
    /// own typed event only when the value changes. Guarantee settings for the attached stop are
    /// delegated to the contingent stop state machine.
    /// </summary>
    public class OrderBookingRequestViewModel : TradingViewModelBase, IOrderBookingRequestViewModel, IContingentStopOrderStateMachineData, IUpdatableViewModel<OrderBookingRequestDto>, IEquatable<OrderBookingRequestViewModel>
    {
        private readonly ContingentStopOrderStateMachine _contingentStopOrderStateMachine;
        public bool ContingentGuaranteedEnabled => _contingentStopOrderStateMachine.ContingentGuaranteedEnabled;
        public bool ContingentIsGuaranteed
        {
            get { return _contingentStopOrderStateMachine.ContingentIsGuaranteed; }
            set { _contingentStopOrderStateMachine.ContingentIsGuaranteed = value; }
        }

        /// <summary>
        /// A new command is created on every read. Whether it can run is decided by
        /// CanSubmitBooking each time it is asked.
        /// </summary>
        public ICommand SubmitCommand
        {
            get
            {
                return ViewModelService.CreateSessionCommand(Submit, () => CanSubmitBooking);
            }
        }

        public ICommand ShowExpiryPickerCommand
        {
            get
            {
                return ViewModelService.CreateSessionCommand(ShowExpiryPicker);
            }
        }

        /// <summary>
        /// ExpiryDateTime is held in account-local time; this property is the UTC view of it. With
        /// an account offset of +60 minutes, a local 10:00 reads as 09:00 UTC, and setting 09:00
        /// UTC stores 10:00 local. Null stays null both ways.
        /// </summary>
        public DateTime? ExpiryDateTimeUtc
        {
            get
            {
                var expiryDateTime = ExpiryDateTime;
                return expiryDateTime == null
                    ? null
                    : TimeZoneConverter.ApplyOffset(ExpiryDateTime.Value,
                        -ViewModelService.ClientService.AccountModel.Account.UtcOffsetMinutes);
            }
            set
            {
                var newExpiryDateTime = value == null
                    ? null
                    : TimeZoneConverter.ApplyOffset(value, ViewModelService.ClientService.AccountModel.Account.UtcOffsetMinutes);
                var oldExpiryDateTime = ExpiryDateTime;

                if (oldExpiryDateTime != newExpiryDateTime)
                    ExpiryDateTime = newExpiryDateTime;
            }
        }


        /// <summary>
        /// Passes no binder and no factor, so both fall back to their defaults in the internal
        /// constructor.
        /// </summary>
        public OrderBookingRequestViewModel(IViewModelService viewModelService) : this(viewModelService, null)
        {
            
        }

        public OrderBookingRequestViewModel(IViewModelService viewModelService, IMvxLanguageBinder languageBinder, decimal? minNonGtdOrderDistanceSpreadFactor = null) : this(null, viewModelService, languageBinder, minNonGtdOrderDistanceSpreadFactor)
        {
        }

        /// <summary>
        /// Only this constructor creates the state machine and the validator. The chained
        /// constructor below leaves both unset.
        /// </summary>
        internal OrderBookingRequestViewModel(MarketViewModel marketViewModel, IViewModelService viewModelService,
            IMvxLanguageBinder languageBinder, decimal? minNonGtdOrderDistanceSpreadFactor)
            : this(marketViewModel, TradingEntityType.Order, viewModelService)
        {
            _contingentStopOrderStateMachine = new ContingentStopOrderStateMachine(this);
            
            // A null binder falls back to this view model's own text source.
            if (languageBinder == null)
            {
                languageBinder = TextSource;
            }

            // Parsed with the invariant culture so the shared text reads the same on every device
            // culture; non-numeric text makes decimal.Parse throw.
            if (minNonGtdOrderDistanceSpreadFactor == null)
            {
                minNonGtdOrderDistanceSpreadFactor = decimal.Parse(SharedTextSource.GetText("MinNonGtdOrderDistanceSpreadFactor"), CultureInfo.InvariantCulture);
            }

            // Built last, because it needs both the resolved binder and the spread factor.
            Validator = new OrderBookingRequestViewModelValidator(languageBinder, minNonGtdOrderDistanceSpreadFactor.Value);
        }

        protected internal OrderBookingRequestViewModel(MarketViewModel marketViewModel, TradingEntityType tradingEntityType, IViewModelService viewModelService)
            : base(marketViewModel, tradingEntityType, viewModelService)
        {
        }

        /// <summary>
        /// Subscribes after base initialisation so each quantity change re-selects the market's
        /// band.
        /// </summary>
        public override void Init(TradeDirection direction)
        {
            base.Init(direction);
            QuantityChanged += OnQuantityChanged;
        }

        /// <summary>
        /// The market can still be unset when quantity is typed; TrySetMarketModel applies the band
        /// once it arrives.
        /// </summary>
        private void OnQuantityChanged(object sender, EventArgs eventArgs)
        {
            if (MarketViewModel.Market != null)
            {
                MarketViewModel.Market.SetBand(Quantity);
            }
        }

        /// <summary>
        /// Runs on each market change. Applies the band for a quantity entered before the market
        /// arrived, so entry order doesn't matter. Any currency chosen earlier is overwritten with
        /// the market's default.
        /// </summary>
        protected override bool TrySetMarketModel(IMarketModel marketModel)
        {
            var result = base.TrySetMarketModel(marketModel);

            if (result)
            {
                if (Quantity != null)
                {
                    MarketViewModel.Market.SetBand(Quantity);
                } 

                // Without this subscription the progress dialogue would never be hidden after a
                // submit.
                MarketViewModel.Market.OrderBookingResponseReceived += MarketOnOrderBookingResponseReceived;
                CurrencyId = MarketViewModel.Market.DefaultTradingCurrency.Id;
            }

            return result;
        }

        protected override bool AreLimitedRiskSettingsValid
        {
            get { return _contingentStopOrderStateMachine.AreLimitedRiskSettingsValid; }
        }

        /// <summary>
        /// Unsubscribes so a stopped screen no longer reacts to booking responses.
        /// </summary>
        public override void DoStop()
        {
            if (MarketViewModel != null && MarketViewModel.Market != null)
            {
                MarketViewModel.Market.OrderBookingResponseReceived -= MarketOnOrderBookingResponseReceived;
            }
            base.DoStop();
        }

        /// <summary>
        /// Validation runs first; on failure the errors are published and nothing is sent, so no
        /// progress dialogue is opened. On success the dialogue stays open until a booking response
        /// arrives.
        /// </summary>
        public virtual void Submit()
        {
            Validate();
            if (!IsValid)
            {
                MessengerService.Messenger.Publish(new ValidationMessage(this, ValidationErrorMessages.ToErrorMessage()));
                return; 
            }

            RequestShowProgressDialogue(TextSource.GetText("Placing"));
            SubmitBookingAsync(SubmitOrder);
        }

        /// <summary>
        /// Direction is carried by the sign of the quantity: 5 on a buy is sent as 5, 5 on a sell
        /// as -5. Quantity.Value and Level.Value throw on null, so this must only run after Submit
        /// has validated. The expiry passed is the account-local value, not ExpiryDateTimeUtc.
        /// </summary>
        private BookingRequestAcknowledgementDto SubmitOrder()
        {
            var quantity = Quantity.Value;
            quantity = MarketBuySellViewModel.Direction == TradeDirection.Buy ? quantity : -quantity;

            return MarketViewModel.Market.SubmitOrder(
                quantity,
                Level.Value,
                MarketViewModel.Market.Price,
                CurrencyId,
                ContingentStopDistance,
                ContingentLimitDistance, 
                ForceOpen,
                IsGuaranteedStop,
                ContingentIsGuaranteedStop,
                ExpiryDateTime);
        }

        private void ShowExpiryPicker()
        {
            MessengerService.Messenger.Publish(new OrderExpiryPickerShowMessage(this));
        }

        /// <summary>
        /// Closes the flow opened by Submit: hide the progress dialogue, open the result screen
        /// with the response serialised as JSON, then close this screen with the rejection reason.
        /// </summary>
        private void MarketOnOrderBookingResponseReceived(object sender,
            OrderBookingResponseEventArgs orderBookingResponseEventArgs)
        {
            RequestHideProgressDialogue();
            var orderBookingResponse = orderBookingResponseEventArgs.OrderBookingResponse;
            ShowViewModel<OrderBookingResponseViewModel>(
                new {orderBookingResponse = orderBookingResponse.ToJson()});
            TryClose(orderBookingResponse.RejectionReason);
        }

        /// <summary>
        /// Copies every field from the DTO through the setters, so only fields that actually differ
        /// raise change events. The expiry is taken as account-local time, the same form ToDto
        /// produces.
        /// </summary>
        public virtual void Update(OrderBookingRequestDto update)
        {
            MarketId = update.MarketId;
            CurrencyId = update.CurrencyId;
            Quantity = update.Quantity;
            Level = update.Level;
            LinkedTradeInstructionIdentifier = update.LinkedTradeInstructionIdentifier;
            ContingentStopDistance = update.ContingentStopDistance;
            ContingentLimitDistance = update.ContingentLimitDistance;
            TrailingStep = update.TrailingStep;
            ForceOpen = update.ForceOpen;
            IsGuaranteedStop = update.IsGuaranteedStop;
            ContingentIsGuaranteedStop = update.ContingentIsGuaranteedStop;
            PriceId = update.PriceId;
            BookingBid = update.BookingBid;
            BookingOffer = update.BookingOffer;
            ExpiryDateTime = update.ExpiryDateTime;
        }

        private int _currencyId;
        /// <summary>
        /// The early return on an unchanged value keeps bindings and listeners from firing for no
        /// change. The binding notification goes out before the typed event; the other setters
        /// below follow the same order.
        /// </summary>
        public int CurrencyId
        {
            get
            {
                return _currencyId;
            }
            set
            {
                if (value == _currencyId) return;

                _currencyId = value;

                RaisePropertyChanged(() => CurrencyId);
                InvokeCurrencyIdChanged();
            }
        }

        public event EventHandler CurrencyIdChanged;

        private void InvokeCurrencyIdChanged()
        {
            // Reading the delegate into a local first means a handler removed between the null
            // check and the call can't leave a null delegate to invoke.
            var changed = CurrencyIdChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

	    private decimal? _quantity;
		public decimal? Quantity
		{
			get
			{
				return _quantity;
			}
			set
			{
                if (value == _quantity) return;

				_quantity = value;

				RaisePropertyChanged(() => Quantity);
				InvokeQuantityChanged();
			}
		}

        public event EventHandler QuantityChanged;

        private void InvokeQuantityChanged()
        {
            var changed = QuantityChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private decimal? _level;
        public decimal? Level
        {
            get
            {
                return _level;
            }
            set
            {
                if (value == _level) return;

                _level = value;

                RaisePropertyChanged(() => Level);
                InvokeLevelChanged();
            }
        }

        public event EventHandler LevelChanged;

        private void InvokeLevelChanged()
        {
            var changed = LevelChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private InstructionIdentifierDto _linkedTradeInstructionIdentifier;
        public InstructionIdentifierDto LinkedTradeInstructionIdentifier
        {
            get
            {
                return _linkedTradeInstructionIdentifier;
            }
            set
            {
                // Static Equals handles null on either side and uses the type's own equality, not
                // reference identity.
                if (Equals(value, _linkedTradeInstructionIdentifier)) return;

                _linkedTradeInstructionIdentifier = value;

                RaisePropertyChanged(() => LinkedTradeInstructionIdentifier);
                InvokeLinkedTradeInstructionIdentifierChanged();
            }
        }

        public event EventHandler LinkedTradeInstructionIdentifierChanged;

        private void InvokeLinkedTradeInstructionIdentifierChanged()
        {
            var changed = LinkedTradeInstructionIdentifierChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private decimal? _contingentStopDistance;
        public decimal? ContingentStopDistance
        {
            get
            {
                return _contingentStopDistance;
            }
            set
            {
                if (value == _contingentStopDistance) return;

                _contingentStopDistance = value;

                RaisePropertyChanged(() => ContingentStopDistance);
                InvokeContingentStopDistanceChanged();
            }
        }

        public event EventHandler ContingentStopDistanceChanged;

        private void InvokeContingentStopDistanceChanged()
        {
            var changed = ContingentStopDistanceChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private decimal? _contingentLimitDistance;
        public decimal? ContingentLimitDistance
        {
            get
            {
                return _contingentLimitDistance;
            }
            set
            {
                if (value == _contingentLimitDistance) return;

                _contingentLimitDistance = value;

                RaisePropertyChanged(() => ContingentLimitDistance);
                InvokeContingentLimitDistanceChanged();
            }
        }

        public event EventHandler ContingentLimitDistanceChanged;

        private void InvokeContingentLimitDistanceChanged()
        {
            var changed = ContingentLimitDistanceChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private decimal? _trailingStep;
        public decimal? TrailingStep
        {
            get
            {
                return _trailingStep;
            }
            set
            {
                if (value == _trailingStep) return;

                _trailingStep = value;

                RaisePropertyChanged(() => TrailingStep);
                InvokeTrailingStepChanged();
            }
        }

        public event EventHandler TrailingStepChanged;

        private void InvokeTrailingStepChanged()
        {
            var changed = TrailingStepChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private bool _forceOpen;
        public bool ForceOpen
        {
            get
            {
                return _forceOpen;
            }
            set
            {
                if (value == _forceOpen) return;

                _forceOpen = value;

                RaisePropertyChanged(() => ForceOpen);
                InvokeForceOpenChanged();
            }
        }

        public event EventHandler ForceOpenChanged;

        private void InvokeForceOpenChanged()
        {
            var changed = ForceOpenChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private bool _isGuaranteedStop;
        public bool IsGuaranteedStop
        {
            get
            {
                return _isGuaranteedStop;
            }
            set
            {
                if (value == _isGuaranteedStop) return;

                _isGuaranteedStop = value;

                RaisePropertyChanged(() => IsGuaranteedStop);
                InvokeIsGuaranteedStopChanged();
            }
        }

        public event EventHandler IsGuaranteedStopChanged;

        private void InvokeIsGuaranteedStopChanged()
        {
            var changed = IsGuaranteedStopChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private bool _contingentIsGuaranteedStop;
        public bool ContingentIsGuaranteedStop
        {
            get
            {
                return _contingentIsGuaranteedStop;
            }
            set
            {
                if (value == _contingentIsGuaranteedStop) return;

                _contingentIsGuaranteedStop = value;

                RaisePropertyChanged(() => ContingentIsGuaranteedStop);
                InvokeContingentIsGuaranteedStopChanged();
            }
        }

        public event EventHandler ContingentIsGuaranteedStopChanged;

        private void InvokeContingentIsGuaranteedStopChanged()
        {
            var changed = ContingentIsGuaranteedStopChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private long _priceId;
        public long PriceId
        {
            get
            {
                return _priceId;
            }
            set
            {
                if (value == _priceId) return;

                _priceId = value;

                RaisePropertyChanged(() => PriceId);
                InvokePriceIdChanged();
            }
        }

        public event EventHandler PriceIdChanged;

        private void InvokePriceIdChanged()
        {
            var changed = PriceIdChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private decimal _bookingBid;
        public decimal BookingBid
        {
            get
            {
                return _bookingBid;
            }
            set
            {
                if (value == _bookingBid) return;

                _bookingBid = value;

                RaisePropertyChanged(() => BookingBid);
                InvokeBookingBidChanged();
            }
        }

        public event EventHandler BookingBidChanged;

        private void InvokeBookingBidChanged()
        {
            var changed = BookingBidChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private decimal _bookingOffer;
        public decimal BookingOffer
        {
            get
            {
                return _bookingOffer;
            }
            set
            {
                if (value == _bookingOffer) return;

                _bookingOffer = value;

                RaisePropertyChanged(() => BookingOffer);
                InvokeBookingOfferChanged();
            }
        }

        public event EventHandler BookingOfferChanged;

        private void InvokeBookingOfferChanged()
        {
            var changed = BookingOfferChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        private DateTime? _expiryDateTime;
        public DateTime? ExpiryDateTime
        {
            get
            {
                return _expiryDateTime;
            }
            set
            {
                if (value == _expiryDateTime) return;

                _expiryDateTime = value;

                RaisePropertyChanged(() => ExpiryDateTime);
                InvokeExpiryDateTimeChanged();
            }
        }

        public event EventHandler ExpiryDateTimeChanged;

        private void InvokeExpiryDateTimeChanged()
        {
            var changed = ExpiryDateTimeChanged;
            if (changed != null)
            {
                changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Quantity is sent unsigned here, unlike SubmitOrder; a null Quantity or Level throws
        /// InvalidOperationException.
        /// </summary>
        public OrderBookingRequestDto ToDto()
        {
            var orderRequest = new OrderBookingRequestDto(
                MarketId,
                CurrencyId,
                Quantity.Value,
                Level.Value,
                LinkedTradeInstructionIdentifier,
                ContingentStopDistance,
                ContingentLimitDistance,
                TrailingStep,
                ForceOpen,
                IsGuaranteedStop,
                ContingentIsGuaranteedStop,
                PriceId,
                BookingBid,
                BookingOffer,
                ExpiryDateTime);
            return orderRequest;
        }

        /// <summary>
        /// Compares the same fields that ToDto carries, so two view models are equal when they
        /// would produce the same request.
        /// </summary>
        public bool Equals(OrderBookingRequestViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return MarketId == other.MarketId
                   && CurrencyId == other.CurrencyId
                   && Quantity == other.Quantity
                   && Level == other.Level
                   && Equals(LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier)
                   && ContingentStopDistance == other.ContingentStopDistance
                   && ContingentLimitDistance == other.ContingentLimitDistance
                   && TrailingStep == other.TrailingStep
                   && ForceOpen == other.ForceOpen
                   && IsGuaranteedStop == other.IsGuaranteedStop
                   && ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop
                   && PriceId == other.PriceId
                   && BookingBid == other.BookingBid
                   && BookingOffer == other.BookingOffer
                   && ExpiryDateTime.Equals(other.ExpiryDateTime);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match, so an instance of a subclass never equals an instance of this
            // class.
            if (obj.GetType() != GetType()) return false;
            return Equals((OrderBookingRequestViewModel) obj);
        }

        /// <summary>
        /// Mixes the same fields as Equals, multiplying by 397 before each XOR. Int overflow wraps,
        /// unless the build turns on checked arithmetic. The hash follows mutable fields, so
        /// changing one after adding the object to a hashed collection makes it unfindable there.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = MarketId;
            hashCode = (hashCode*397) ^ CurrencyId;
            hashCode = (hashCode * 397) ^ Quantity.GetHashCode();
            hashCode = (hashCode * 397) ^ Level.GetHashCode();
            hashCode = (hashCode * 397) ^ (LinkedTradeInstructionIdentifier != null ? LinkedTradeInstructionIdentifier.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ ContingentStopDistance.GetHashCode();
            hashCode = (hashCode * 397) ^ ContingentLimitDistance.GetHashCode();
            hashCode = (hashCode * 397) ^ TrailingStep.GetHashCode();
            hashCode = (hashCode * 397) ^ ForceOpen.GetHashCode();
            hashCode = (hashCode * 397) ^ IsGuaranteedStop.GetHashCode();
            hashCode = (hashCode * 397) ^ ContingentIsGuaranteedStop.GetHashCode();
            hashCode = (hashCode * 397) ^ PriceId.GetHashCode();
            hashCode = (hashCode * 397) ^ BookingBid.GetHashCode();
            hashCode = (hashCode * 397) ^ BookingOffer.GetHashCode();
            hashCode = (hashCode * 397) ^ ExpiryDateTime.GetHashCode();
            return hashCode;
        }
    }
}
