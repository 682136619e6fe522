/*
 * Builds a booking request for an order linked to an existing trade. Init stores the trade id, and
 * AsyncLoad fetches the trade's linked-order collection. SetLinkedOrders hands that collection to
 * the validator, fixes direction and quantity from the trade's position, and hooks level and
 * market changes into the stop-order state machine. The guaranteed and trailing flags and the
 * limited-risk check all delegate to that state machine. Submit validates the request and then
 * sends the linked order. Start and stop subscribe to and unsubscribe from the trade's closed
 * event as a pair.
 */
using System;
using System.Globalization;
using Cirrious.MvvmCross.Localization;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.Validation;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

// ReSharper disable once CheckNamespace
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public class LinkedOrderBookingRequestViewModel : OrderBookingRequestViewModel, IStopOrderStateMachineData
    {
        /// <summary>
        /// Kept in its own field as well as in Validator, because SetLinkedOrders must give it the
        /// loaded linked orders.
        /// </summary>
        private readonly LinkedOrderBookingRequestViewModelValidator _linkedOrderBookingRequestViewModelValidator;
        private readonly StopOrderStateMachine _stopOrderStateMachine;

        private InstructionIdentifierDto _tradeId;
        private ITradeModel _tradeModel;
        private TradeViewModel _tradeViewModel;

        /// <summary>
        /// The reference check stops a second TradeClosed subscription when the same model is
        /// assigned again.
        /// </summary>
        private ITradeModel TradeModel
        {
            get { return _tradeModel; }
            set
            {
                if (ReferenceEquals(_tradeModel, value))
                    return;

                _tradeModel = value;

                SubscribeTradeClosed();
            }
        }

        public TradeViewModel TradeViewModel
        {
            get { return _tradeViewModel; }
            private set
            {
                _tradeViewModel = value;
                RaisePropertyChanged(() => TradeViewModel);
            }
        }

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
            get { return _stopOrderStateMachine.IsGuaranteed; }
            set { _stopOrderStateMachine.IsGuaranteed = value; }
        }

        public bool IsTrailing
        {
            get { return _stopOrderStateMachine.IsTrailing; }
            set { _stopOrderStateMachine.IsTrailing = value; }
        }

        protected override bool AreLimitedRiskSettingsValid
        {
            get { return _stopOrderStateMachine.AreLimitedRiskSettingsValid; }
        }

        public LinkedOrderBookingRequestViewModel(IViewModelService viewModelService)
            : this(viewModelService, null, null)
        {
        }

        /// <summary>
        /// When minNonGtdOrderDistanceSpreadFactor is null, the constructor reads it from shared
        /// text.
        /// </summary>
        public LinkedOrderBookingRequestViewModel(IViewModelService viewModelService, IMvxLanguageBinder languageBinder, decimal? minNonGtdOrderDistanceSpreadFactor)
            : this(null, null, viewModelService, languageBinder, minNonGtdOrderDistanceSpreadFactor)
        {
        }

        internal LinkedOrderBookingRequestViewModel(
            MarketViewModel marketViewModel, 
            TradeViewModel tradeViewModel, 
            IViewModelService viewModelService, 
            IMvxLanguageBinder languageBinder, 
            decimal? minNonGtdOrderDistanceSpreadFactor)
            : base(marketViewModel, TradingEntityType.Trade, viewModelService)
        {
            // Created before anything else, because the Enabled, IsGuaranteed, IsTrailing and
            // AreLimitedRiskSettingsValid members read it.
            _stopOrderStateMachine = new StopOrderStateMachine(this, true);

            TradeViewModel = tradeViewModel;

            if (languageBinder == null)
                languageBinder = TextSource;

            // The value is parsed with the invariant culture, so the shared text must use '.' as
            // its decimal separator on any device culture; text that cannot be parsed throws here.
            if (!minNonGtdOrderDistanceSpreadFactor.HasValue)
                minNonGtdOrderDistanceSpreadFactor = Decimal.Parse(SharedTextSource.GetText("MinNonGtdOrderDistanceSpreadFactor"), CultureInfo.InvariantCulture);

            _linkedOrderBookingRequestViewModelValidator = new LinkedOrderBookingRequestViewModelValidator(
                languageBinder, 
                minNonGtdOrderDistanceSpreadFactor.Value);

            Validator = _linkedOrderBookingRequestViewModelValidator;
        }

        /// <summary>
        /// Must run before AsyncLoad, because both linked-order lookups use _tradeId.
        /// </summary>
        public void Init(long tradeSurrogateId)
        {
            _tradeId = new InstructionIdentifierDto(tradeSurrogateId);
        }

        protected override void AsyncLoad()
        {
            // Passes the cached lookup, the loader and the setter to the base class's loading
            // helper, with a shared-text key for its progress message.
            TryLoadAsync(
                LoadLinkedOrders,
                TryGetLinkedOrders,
                SetLinkedOrders,
                "LoadingProgressMessage",
                SharedTextSource);
        }

        private bool TryGetLinkedOrders(out ILinkedOrdersCollection linkedOrders)
        {
            return ViewModelService.TradingService.TryGetLinkedOrders(_tradeId, out linkedOrders);
        }

        private ILinkedOrdersCollection LoadLinkedOrders()
        {
            return LoadModel(() => ViewModelService.TradingService.GetLinkedOrders(_tradeId));
        }

        /// <summary>
        /// Gives the validator the collection first, so validation can check against the existing
        /// linked orders even when the trade model is null or its market is rejected.
        /// </summary>
        private void SetLinkedOrders(ILinkedOrdersCollection linkedOrders)
        {
            _linkedOrderBookingRequestViewModelValidator.LinkedOrders = linkedOrders;

            SetTradeModel(linkedOrders.TradeModel);
        }

        /// <summary>
        /// Does nothing when there is no trade model or the base class refuses its market, which
        /// leaves direction and quantity unset.
        /// </summary>
        private void SetTradeModel(ITradeModel tradeModel)
        {
            if (tradeModel == null)
                return;

            if (!TrySetMarketModel(tradeModel.MarketModel))
                return;

            TradeModel = tradeModel;
            TradeViewModel = new TradeViewModel(TradeModel, ViewModelService.ClientService.Configuration.Currencies[TradeModel.Trade.CurrencyId], TextService);

            // The trade's signed quantity sets the order side and size. For example, -5 gives Sell
            // and Quantity 5, while 0 counts as Buy. The direction is then locked so the user
            // cannot change it.
            var quantity = TradeViewModel.Quantity;
            MarketBuySellViewModel.Direction = quantity >= 0 ? TradeDirection.Buy : TradeDirection.Sell;
            MarketBuySellViewModel.DirectionLocked = true;

            Quantity = Math.Abs(quantity);

            MarketViewModel.PropertyChanged += (sender, args) => UpdateStopOrderStateMachineOrderType();
            LevelChanged += (sender, args) => UpdateStopOrderStateMachineOrderType();
        }

        /// <summary>
        /// With no level the order type is null. Otherwise it is derived from the direction, the
        /// level and the current market.
        /// </summary>
        private void UpdateStopOrderStateMachineOrderType()
        {
            _stopOrderStateMachine.OrderType = Level == null
                ? default(OrderType?)
                : OrderTypeLogic.GetOrderTypeForLevelAndDirection(MarketBuySellViewModel.Direction, Level.Value, MarketViewModel);
        }

        private void SubscribeTradeClosed()
        {
            if (_tradeModel != null)
                _tradeModel.TradeClosed += TradeModelOnTradeClosed;
        }

        private void UnsubscribeTradeClosed()
        {
            if (_tradeModel != null)
                _tradeModel.TradeClosed -= TradeModelOnTradeClosed;
        }

        /// <summary>
        /// Unsubscribes from TradeClosed so a stopped view model does not react; DoStart subscribes
        /// again.
        /// </summary>
        public override void DoStop()
        {
            if (TradeViewModel != null)
                TradeViewModel.OnStop();

            UnsubscribeTradeClosed();

            base.DoStop();
        }

        public override void DoStart()
        {
            base.DoStart();

            SubscribeTradeClosed();
        }

        /// <summary>
        /// Clearing the property raises PropertyChanged with a null TradeViewModel, and DoStop
        /// skips its OnStop call afterwards.
        /// </summary>
        protected override void DoDispose()
        {
            if (TradeViewModel != null)
            {
                TradeViewModel.Dispose();
                TradeViewModel = null;
            }

            base.DoDispose();
        }

        private void TradeModelOnTradeClosed(object sender, TradeClosedEventArgs tradeClosedEventArgs)
        {
            TradeClosed();
        }

        public override void Submit()
        {
            Validate();

            // An invalid request publishes its error messages and returns before any progress
            // dialog or network call.
            if (!IsValid)
            {
                MessengerService.Messenger.Publish(new ValidationMessage(this, ValidationErrorMessages.ToErrorMessage()));
                return;
            }

            RequestShowProgressDialogue(TextSource.GetText("Placing"));

            SubmitBookingAsync(SubmitLinkedOrder);
        }

        /// <summary>
        /// Turns the unsigned Quantity back into a signed amount, so Sell with Quantity 5 sends -5.
        /// It sends the current market price together with the trailing, guaranteed and expiry
        /// settings.
        /// </summary>
        private BookingRequestAcknowledgementDto SubmitLinkedOrder()
        {
            var quantity = MarketBuySellViewModel.Direction == TradeDirection.Buy
                ? Quantity : -Quantity;

            return MarketViewModel.Market.SubmitLinkedOrder(
                TradeModel.Trade,
                quantity.Value,
                Level.Value,
                MarketViewModel.Market.Price,
                TrailingStep,
                IsGuaranteedStop, 
                ExpiryDateTime);
        }
    }
}
