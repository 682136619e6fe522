/*
 * Lets the user edit or cancel an existing order. Init records the order id (or receives the order
 * model directly), and AsyncLoad then looks the model up through the trading service.
 * SetOrderModel binds its editable copy, locks the buy/sell direction to the quantity's sign, and
 * subscribes to the market's edit and cancel responses and the order's change and close events.
 * SubmitEdit validates, shows a progress dialogue and sends an edit asynchronously; SubmitCancel
 * sends a cancel. The response handlers hide the dialogue and show a response view. DoStop removes
 * the market and order-change handlers, and DoDispose removes the order-close handler.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    using System;
    using System.Windows.Input;

    using Cirrious.MvvmCross.Localization;

    using Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic;
    using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
    using Swan.Public.Api.Trading.Client.v001.UI.Validation;
    using Swan.Public.Api.Trading.Model.v001.Booking;
    using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
    using Swan.Public.Api.Trading.Client.v001.UI.Services;
    using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
    using Swan.Public.Api.Trading.Client.v001.UI.Utilities;
    using Swan.Public.Api.Trading.Client.v001.EditableModel.Booking;
    using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
    using Swan.Public.Api.Trading.Client.v001.Orders;
    using System.ComponentModel;

    /// <summary>
    /// Passes itself to the contingent stop state machine as that machine's data source, and
    /// exposes the machine's guaranteed-stop state as bindable properties.
    /// </summary>
    public class EditOrderViewModel : TradingViewModelBase, IOrderBookingRequestViewModel, IContingentStopOrderStateMachineData
    {
        #region Fields

        /// <summary>
        /// Created first in the constructor because the EditableOrder setter and several properties
        /// dereference it.
        /// </summary>
        private readonly ContingentStopOrderStateMachine _contingentStopOrderStateMachine;

        /// <summary>
        /// Set only by Init(long) and read by both order lookups used in AsyncLoad.
        /// </summary>
        private InstructionIdentifierDto _orderId;
        private IOrderModel _orderModel;
        /// <summary>
        /// The reference check stops the same model from being subscribed to OrderClosed twice when
        /// it is set again. Only DoDispose removes that handler, and only from the current model.
        /// </summary>
        private IOrderModel OrderModel
        {
            get { return _orderModel; }
            set
            {
                if (ReferenceEquals(_orderModel, value)) return;

                _orderModel = value;

                if (_orderModel != null)
                    _orderModel.OrderClosed += OrderOnOrderClosed;
            }
        }


        private IEditableOrder _editableOrder;

        #endregion Fields

        #region Properties

        public bool ContingentGuaranteedEnabled { get { return _contingentStopOrderStateMachine.ContingentGuaranteedEnabled; } }

        public bool ContingentIsGuaranteed
        {
            get { return _contingentStopOrderStateMachine.ContingentIsGuaranteed; }
            set { _contingentStopOrderStateMachine.ContingentIsGuaranteed = value; }
        }

        /// <summary>
        /// This property is write-only and forwards the value to the editable order. The value is
        /// dropped while no order is loaded.
        /// </summary>
        public bool ContingentIsGuaranteedStop
        {
            set
            {
                if (EditableOrder != null)
                    EditableOrder.ContingentIsGuaranteedStop = value;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Re-raises OrderEditable because that getter reads CanSubmitBooking.
        /// </summary>
        public override bool CanSubmitBooking
        {
            get { return base.CanSubmitBooking; }
            set
            {
                base.CanSubmitBooking = value;

                RaisePropertyChanged(() => OrderEditable);
            }
        }

        #endregion Overrides

        #region Constructors

        public EditOrderViewModel(IViewModelService viewModelService)
            : this(viewModelService, null, null)
        { }

        public EditOrderViewModel(IViewModelService viewModelService, IMvxLanguageBinder languageBinder,
            decimal? minNonGtdOrderDistanceSpreadFactor)
            : this(null, viewModelService, languageBinder, minNonGtdOrderDistanceSpreadFactor)
        { }

        /// <summary>
        /// A null binder falls back to TextSource. A null factor is read from shared text and
        /// parsed with the invariant culture, so a text such as "0.5" parses the same on a device
        /// whose culture uses a decimal comma. Non-numeric text makes decimal.Parse throw.
        /// </summary>
        internal EditOrderViewModel(MarketViewModel marketViewModel, IViewModelService viewModelService, IMvxLanguageBinder languageBinder,
            decimal? minNonGtdOrderDistanceSpreadFactor)
            : base(marketViewModel, Markets.TradingEntityType.Order, viewModelService)
        {
            _contingentStopOrderStateMachine = new ContingentStopOrderStateMachine(this);


            if (languageBinder == null)
                languageBinder = TextSource;

            if (!minNonGtdOrderDistanceSpreadFactor.HasValue)
                minNonGtdOrderDistanceSpreadFactor = decimal.Parse(SharedTextSource.GetText("MinNonGtdOrderDistanceSpreadFactor"),
                    System.Globalization.CultureInfo.InvariantCulture);

            Validator = new EditOrderViewModelValidator(languageBinder,
                minNonGtdOrderDistanceSpreadFactor.Value);
        }

        #endregion Constructors

        #region Bindable Properties

        /// <summary>
        /// The order stores expiry shifted by the account's UtcOffsetMinutes. The getter applies
        /// the negated offset and the setter the plain one, so with an offset of 60 the setter
        /// passes 60 to ApplyOffset and the getter passes -60, and a written value reads back
        /// unchanged.
        /// </summary>
        public DateTime? ExpiryDateTime
        {
            get
            {
                return (EditableOrder?.ExpiryDateTime == null) ?
                    null
                    : TimeZoneConverter.ApplyOffset(EditableOrder.ExpiryDateTime.Value, -ViewModelService.ClientService.AccountModel.Account.UtcOffsetMinutes);
            }
            set
            {
                var offsetDateTime = value == null ? null :
                    TimeZoneConverter.ApplyOffset(value, ViewModelService.ClientService.AccountModel.Account.UtcOffsetMinutes);

                // Notifies only on a real change; nothing is written or raised while no order is
                // loaded.
                if (EditableOrder != null && EditableOrder.ExpiryDateTime != offsetDateTime)
                {
                    EditableOrder.ExpiryDateTime = offsetDateTime;
                    ExpiryDateChanged();
                }
            }
        }

        private void ExpiryDateChanged()
        {
            RaisePropertyChanged(() => ExpiryDateTime);
        }

        /// <summary>
        /// Each read builds a new session command around ShowExpiryPicker.
        /// </summary>
        public ICommand ShowExpiryPickerCommand
        {
            get { return ViewModelService.CreateSessionCommand(ShowExpiryPicker); }
        }

        private void ShowExpiryPicker()
        {
            MessengerService.Messenger.Publish(new OrderExpiryPickerShowMessage(this));
        }

        #endregion Bindable Properties

        #region Public Methods

        /// <summary>
        /// Records only the id; the order model itself is fetched later by AsyncLoad.
        /// </summary>
        public void Init(long orderSurrogateId)
        {
            _orderId = new InstructionIdentifierDto(orderSurrogateId);
        }

        /// <summary>
        /// Skips the id lookup by handing the model straight to SetOrderModel.
        /// </summary>
        internal void Init(IOrderModel orderModel)
        {
            SetOrderModel(orderModel);
        }

        protected override void AsyncLoad()
        {
            // Hands TryLoadAsync both lookups by _orderId and names SetOrderModel as the receiver
            // of the result; "ProgressMessage" is a text key.
            TryLoadAsync(LoadOrderModel, TryGetOrderModel, SetOrderModel, "ProgressMessage");
        }

        protected override bool AreLimitedRiskSettingsValid
        {
            get { return _contingentStopOrderStateMachine.AreLimitedRiskSettingsValid; }
        }

        private bool TryGetOrderModel(out IOrderModel orderModel)
        {
            return ViewModelService.TradingService.TryGetOrderModel(_orderId, out orderModel);
        }

        private IOrderModel LoadOrderModel()
        {
            return LoadModel(() => ViewModelService.TradingService.GetOrderModel(_orderId));
        }

        /// <summary>
        /// A null model is ignored. Nothing is bound unless TrySetMarketModel accepts the order's
        /// market.
        /// </summary>
        private void SetOrderModel(IOrderModel orderModel)
        {
            if (orderModel == null)
                return;

            if (TrySetMarketModel(orderModel.MarketModel))
            {
                OrderModel = orderModel;
                EditableOrder = OrderModel.Order;
                // Zero counts as Buy; a quantity of -5 gives Sell. The direction is locked because
                // EditOrder rebuilds the quantity's sign from it.
                MarketBuySellViewModel.Direction = EditableOrder.Quantity >= 0 ? TradeDirection.Buy : TradeDirection.Sell;
                MarketBuySellViewModel.DirectionLocked = true;
                MarketViewModel.Market.SetBand(EditableOrder.Quantity);

                // These handlers are removed again in DoStop.
                MarketViewModel.Market.OrderEditingResponseReceived += MarketOnOrderEditingResponseReceived;
                MarketViewModel.Market.OrderCancellingResponseReceived += MarketOnOrderCancellingResponseReceived;
                OrderModel.OrderChanged += OrderOnOrderChanged;
                // Raised so the view reads the converted expiry of the newly bound order.
                ExpiryDateChanged();
            }
        }

        /// <summary>
        /// OrderClosed is not removed here; DoDispose removes it.
        /// </summary>
        public override void DoStop()
        {
            if (OrderModel != null)
                OrderModel.OrderChanged -= OrderOnOrderChanged;

            if (EditableOrder != null)
                EditableOrder.PropertyChanged -= EditableOrderOnPropertyChanged;

            if (MarketViewModel?.Market != null)
            {
                MarketViewModel.Market.OrderCancellingResponseReceived -= MarketOnOrderCancellingResponseReceived;
                MarketViewModel.Market.OrderEditingResponseReceived -= MarketOnOrderEditingResponseReceived;
            }

            base.DoStop();
        }

        protected override void DoDispose()
        {
            if (OrderModel != null)
                OrderModel.OrderClosed -= OrderOnOrderClosed;

            base.DoDispose();
        }

        /// <summary>
        /// Any status other than Active closes the view with the ErrorOrderNotActive text.
        /// </summary>
        private void OrderOnOrderChanged(object sender, OrderChangedEventArgs e)
        {
            if (e.Order.Status != OrderStatus.Active)
            {
                Close(TextService.SharedTextSource.GetText("ErrorOrderNotActive"));
            }
        }

        private void OrderOnOrderClosed(object sender, OrderClosedEventArgs orderClosedEventArgs)
        {
            OrderClosed();
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// The setter detaches the handler from the old order before attaching it to the new one.
        /// The value must not be null, because the guaranteed-stop flag is copied from it into the
        /// state machine. OrderEditable is raised because it depends on the order's status.
        /// </summary>
        public IEditableOrder EditableOrder
        {
            get { return _editableOrder; }
            private set
            {
                if (Equals(_editableOrder, value))
                    return;

                if (_editableOrder != null)
                    _editableOrder.PropertyChanged -= EditableOrderOnPropertyChanged;

                _editableOrder = value;
                _contingentStopOrderStateMachine.ContingentIsGuaranteed = _editableOrder.ContingentIsGuaranteedStop;

                _editableOrder.PropertyChanged += EditableOrderOnPropertyChanged;

                RaisePropertyChanged(() => EditableOrder);
                RaisePropertyChanged(() => OrderEditable);
            }
        }

        public BookingRequestAcknowledgementDto EditingBookingRequestAcknowledgement { get; private set; }

        public BookingRequestAcknowledgementDto CancelBookingRequestAcknowledgement { get; private set; }

        /// <summary>
        /// Invalid input publishes the joined validation errors and returns before any progress
        /// dialogue is shown.
        /// </summary>
        public virtual void SubmitEdit()
        {
            Validate();

            if (!IsValid)
            {
                MessengerService.Messenger.Publish(new ValidationMessage(this, ValidationErrorMessages.ToErrorMessage()));
                return;
            }

            RequestShowProgressDialogue(TextSource.GetText("Editing"));

            SubmitBookingAsync(EditOrder, SetEditingBookingRequestAcknowledgement);
        }

        /// <summary>
        /// Keeps the magnitude of the quantity and takes its sign from the locked direction: -5
        /// with Sell stays -5, and with Buy becomes 5. Writing Quantity back can also trigger
        /// OnQuantityChanged through the property-changed handler. The edit is sent with the
        /// market's current price.
        /// </summary>
        private BookingRequestAcknowledgementDto EditOrder()
        {
            decimal quantity = Math.Abs(EditableOrder.Quantity);
            quantity = MarketBuySellViewModel.Direction == TradeDirection.Buy ? quantity : -quantity;
            EditableOrder.Quantity = quantity;
            return MarketViewModel.Market.EditOrder(EditableOrder, MarketViewModel.Market.Price);
        }

        private void SetEditingBookingRequestAcknowledgement(BookingRequestAcknowledgementDto bookingRequestAcknowledgement)
        {
            EditingBookingRequestAcknowledgement = bookingRequestAcknowledgement;
        }

        public ICommand SubmitEditCommand
        {
            get { return ViewModelService.CreateSessionCommand(SubmitEdit); }
        }

        /// <summary>
        /// Unlike SubmitEdit, cancelling runs no validation before sending.
        /// </summary>
        public virtual void SubmitCancel()
        {
            RequestShowProgressDialogue(TextSource.GetText("Cancelling"));

            SubmitBookingAsync(
                () => MarketViewModel.Market.CancelOrder(EditableOrder),
                SetCancelBookingRequestAcknowledgement);
        }

        private void SetCancelBookingRequestAcknowledgement(BookingRequestAcknowledgementDto bookingRequestAcknowledgement)
        {
            CancelBookingRequestAcknowledgement = bookingRequestAcknowledgement;
        }

        public ICommand SubmitCancelCommand
        {
            get { return ViewModelService.CreateSessionCommand(SubmitCancel); }
        }

        /// <summary>
        /// Always shows the response view, then passes the rejection reason to TryClose.
        /// </summary>
        private void MarketOnOrderEditingResponseReceived(object sender, OrderEditingResponseEventArgs orderEditingResponseEventArgs)
        {
            RequestHideProgressDialogue();
            var response = orderEditingResponseEventArgs.OrderEditingResponse;

            ShowViewModel<OrderEditingResponseViewModel>(new { orderEditingResponse = response.ToJson() });

            TryClose(response.RejectionReason);
        }

        /// <summary>
        /// Only a rejected cancel shows a response view; an accepted one just hides the dialogue.
        /// </summary>
        private void MarketOnOrderCancellingResponseReceived(object sender, OrderCancellingResponseEventArgs orderCancellingResponseEventArgs)
        {
            RequestHideProgressDialogue();

            var response = orderCancellingResponseEventArgs.OrderCancellingResponse;

            if (response.RejectionReason != OrderRejectionReason.None)
            {
                ShowViewModel<OrderCancellingResponseViewModel>(new { orderCancellingResponse = response.ToJson() });
            }
        }

        #endregion Public Properties

        #region Overrides

        /// <summary>
        /// Re-raises OrderEditable because that getter reads MarketViewModel.CanPlaceOrder.
        /// </summary>
        protected override void CheckIsMarketViewModelValid()
        {
            base.CheckIsMarketViewModelValid();
            RaisePropertyChanged(() => OrderEditable);
        }

        #endregion Overrides

        /// <summary>
        /// Status changes re-evaluate OrderEditable, and quantity changes move the market band.
        /// </summary>
        private void EditableOrderOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Property names are compared against OrderDto members. This relies on the
            // editable order raising those same names.
            if (propertyChangedEventArgs.PropertyName == nameof(OrderDto.Status))
                RaisePropertyChanged(() => OrderEditable);

            if (propertyChangedEventArgs.PropertyName == nameof(OrderDto.Quantity))
                OnQuantityChanged();
        }

        /// <summary>
        /// Skipped while the market view model has no market.
        /// </summary>
        private void OnQuantityChanged()
        {
            if (MarketViewModel.Market != null)
                MarketViewModel.Market.SetBand(EditableOrder.Quantity);
        }

        /// <summary>
        /// True only when the market view model exists and can place orders, an order is loaded and
        /// Active, and a booking can be submitted.
        /// </summary>
        public bool OrderEditable
        {
            get
            {
                return MarketViewModel != null && MarketViewModel.CanPlaceOrder &&
                    EditableOrder != null && EditableOrder.Status == OrderStatus.Active && CanSubmitBooking;
            }
        }
    }
}
