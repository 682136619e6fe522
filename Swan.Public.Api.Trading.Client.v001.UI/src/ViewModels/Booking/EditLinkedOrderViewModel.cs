/*
 * A view model for editing or cancelling an order linked to an open trade. It gets its linked
 * order model in one of two ways: by trade and order surrogate ids (public Init, then AsyncLoad),
 * or directly through the internal Init. SetLinkedOrderModel then wires up the trade view model,
 * the editable order, the locked buy/sell direction and the market and model event handlers.
 * Guaranteed and trailing settings pass through a StopOrderStateMachine, which the EditableOrder
 * setter seeds from the order. Edit and cancel requests go through SubmitBookingAsync, and the
 * market's response events hide the progress dialogue and may show a response screen.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Windows.Input;
using Cirrious.MvvmCross.Localization;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.EditableModel.Booking;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Client.v001.UI.Validation;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
	/// <summary>
	/// The constructor gives this instance to the state machine as its IStopOrderStateMachineData.
	/// </summary>
	public class EditLinkedOrderViewModel : TradingViewModelBase, IStopOrderStateMachineData
	{
		/// <summary>
		/// Holds the guaranteed and trailing flags that the Is*, *Enabled and
		/// AreLimitedRiskSettingsValid members read through.
		/// </summary>
		private readonly StopOrderStateMachine _stopOrderStateMachine;
		/// <summary>
		/// Set only by the public Init and used by the lookup and load calls in AsyncLoad.
		/// </summary>
		private InstructionIdentifierDto tradeId, orderId;
		private TradeViewModel tradeViewModel;
		private ILinkedOrderModel _linkedOrderModel;
		private IEditableOrder editableOrder;

		private ILinkedOrderModel LinkedOrderModel
		{
			get { return _linkedOrderModel; }
			set
			{
				// Assigning the same reference returns early, so the OrderClosed handler is
				// attached once per model; DoDispose removes it.
				if (ReferenceEquals(_linkedOrderModel, value))
				{
					return;
				}

				_linkedOrderModel = value;

				if (_linkedOrderModel != null)
					_linkedOrderModel.OrderClosed += LinkedOrderModelOnOrderModelClosed;
			}
		}

		/// <summary>
		/// Each get creates a new session command from ViewModelService.
		/// </summary>
		public ICommand SubmitEditCommand { get { return ViewModelService.CreateSessionCommand(SubmitEdit); } }

		public ICommand SubmitCancelCommand { get { return ViewModelService.CreateSessionCommand(SubmitCancel); } }

		public BookingRequestAcknowledgementDto EditingBookingRequestAcknowledgement { get; private set; }

		public BookingRequestAcknowledgementDto CancelBookingRequestAcknowledgement { get; private set; }

		public TradeViewModel TradeViewModel
		{
			get { return tradeViewModel; }
			private set
			{
				tradeViewModel = value;
				RaisePropertyChanged(() => TradeViewModel);
			}
		}

		public IEditableOrder EditableOrder
		{
			get { return editableOrder; }
			private set
			{
				// An equal value returns early, which avoids subscribing twice and raising
				// notifications for no change.
				if (Equals(editableOrder, value))
					return;

				// Detaches the handler from the outgoing order before it is replaced.
				if (editableOrder != null && editableOrder is INotifyPropertyChanged)
					((INotifyPropertyChanged)editableOrder).PropertyChanged -= EditableOrderOnPropertyChanged;

				editableOrder = value;

				// Seeds the state machine from the new order: WasGuaranteed and IsGuaranteed both
				// start at the order's guarantee, and IsTrailing is true only when TrailingStep
				// has a value.
				_stopOrderStateMachine.OrderType = editableOrder.OrderType;
				_stopOrderStateMachine.WasGuaranteed = editableOrder.IsGuaranteed;
				_stopOrderStateMachine.IsGuaranteed = editableOrder.IsGuaranteed;
				_stopOrderStateMachine.IsTrailing = editableOrder.TrailingStep.HasValue;

				if (editableOrder is INotifyPropertyChanged)
					((INotifyPropertyChanged)editableOrder).PropertyChanged += EditableOrderOnPropertyChanged;

				RaisePropertyChanged(() => EditableOrder);
				// OrderEditable reads EditableOrder, so bindings to it must refresh too.
				RaisePropertyChanged(() => OrderEditable);
			}
		}

		public bool GuaranteedEnabled { get { return _stopOrderStateMachine.GuaranteedEnabled; } }

		public bool TrailingEnabled { get { return _stopOrderStateMachine.TrailingEnabled; } }

		public bool TrailingStepEnabled { get { return _stopOrderStateMachine.TrailingStepEnabled; } }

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

		/// <summary>
		/// Write-only pass-through to the order; it does nothing until an order has been set.
		/// </summary>
		public bool IsGuaranteedStop
		{
			set
			{
				if (EditableOrder != null)
					EditableOrder.IsGuaranteed = value;
			}
		}

		public decimal? TrailingStep
		{
			set
			{
				if (EditableOrder != null)
					EditableOrder.TrailingStep = value;
			}
		}

		/// <summary>
		/// OrderEditable depends on CanSubmitBooking, so each write also re-raises it.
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

		public bool OrderEditable
		{
			get
			{
				// For example, a market that can place orders, an Active order and
				// CanSubmitBooking true give true; the same order while AwaitingApproval gives
				// false.
				return MarketViewModel != null && MarketViewModel.CanPlaceOrder && EditableOrder != null
						&& EditableOrder.Status == OrderStatus.Active && CanSubmitBooking;
			}
		}


		public EditLinkedOrderViewModel(IViewModelService viewModelService) : this(viewModelService, null) { }
		/// <summary>
		/// Market and trade view models start null; SetLinkedOrderModel supplies them later.
		/// </summary>
		public EditLinkedOrderViewModel(IViewModelService viewModelService, IMvxLanguageBinder languageBinder, decimal? minNonGtdOrderDistanceSpreadFactor = null) : this(null, null, viewModelService, languageBinder, minNonGtdOrderDistanceSpreadFactor) { }

		internal EditLinkedOrderViewModel(MarketViewModel marketViewModel, TradeViewModel tradeViewModel, IViewModelService viewModelService, IMvxLanguageBinder languageBinder, decimal? minNonGtdOrderDistanceSpreadFactor = null)
			: base(marketViewModel, TradingEntityType.LinkedOrder, viewModelService)
		{
			// Created first because the EditableOrder setter writes to it.
			_stopOrderStateMachine = new StopOrderStateMachine(this, true);

			TradeViewModel = tradeViewModel;

			languageBinder = languageBinder ?? TextSource;
			// The factor is parsed with the invariant culture, so a value such as "1.5" parses the
			// same under every locale; text that is not a number throws here.
			minNonGtdOrderDistanceSpreadFactor = minNonGtdOrderDistanceSpreadFactor ?? decimal.Parse(SharedTextSource.GetText("MinNonGtdOrderDistanceSpreadFactor"), CultureInfo.InvariantCulture);
			Validator = new EditLinkedOrderViewModelValidator(languageBinder, minNonGtdOrderDistanceSpreadFactor.Value);
		}

		/// <summary>
		/// Only stores the ids; the model is fetched later in AsyncLoad.
		/// </summary>
		public void Init(long tradeSurrogateId, long orderSurrogateId)
		{
			tradeId = new InstructionIdentifierDto(tradeSurrogateId);
			orderId = new InstructionIdentifierDto(orderSurrogateId);
		}

		internal void Init(ILinkedOrderModel linkedOrderModel)
		{
			SetLinkedOrderModel(linkedOrderModel);
		}

		protected override void AsyncLoad()
		{
			// Hands TryLoadAsync a lookup, a load and the setter, with "ProgressMessage" as the
			// text key.
			TryLoadAsync(LoadLinkedOrderModel,
				TryGetLinkedOrderModel, SetLinkedOrderModel,
				"ProgressMessage");
		}

		private bool TryGetLinkedOrderModel(out ILinkedOrderModel linkedOrderModel)
		{
			return ViewModelService.TradingService.TryGetLinkedOrderModel(tradeId, orderId, out linkedOrderModel);
		}

		private ILinkedOrderModel LoadLinkedOrderModel()
		{
			return LoadModel(() => ViewModelService.TradingService.GetLinkedOrderModel(tradeId, orderId));
		}

		private void SetLinkedOrderModel(ILinkedOrderModel linkedOrderModel)
		{
			// A null model is ignored, and nothing is wired unless TrySetMarketModel accepts the
			// model's market.
			if (linkedOrderModel == null)
				return;

			if (TrySetMarketModel(linkedOrderModel.MarketModel))
			{
				LinkedOrderModel = linkedOrderModel;

				// The trade's currency is looked up in the configured currencies by its
				// CurrencyId.
				TradeViewModel = new TradeViewModel(LinkedOrderModel.TradeModel, 
					ViewModelService.ClientService.Configuration.Currencies[LinkedOrderModel.TradeModel.Trade.CurrencyId], TextService);

				EditableOrder = LinkedOrderModel.Order;

				// The sign of the quantity gives the side: 0 or 5 gives Buy, -5 gives Sell. The
				// direction is then locked so it matches the existing order.
				MarketBuySellViewModel.Direction = EditableOrder.Quantity >= 0 ? TradeDirection.Buy : TradeDirection.Sell;
				MarketBuySellViewModel.DirectionLocked = true;
				MarketViewModel.Market.SetBand(EditableOrder.Quantity);

				// These four subscriptions are removed again in DoStop.
				MarketViewModel.Market.OrderEditingResponseReceived += MarketOnOrderEditingResponseReceived;
				MarketViewModel.Market.OrderCancellingResponseReceived += MarketOnOrderCancellingResponseReceived;
				TradeViewModel.TradeClosed += TradeViewModelOnTradeClosed;
				LinkedOrderModel.OrderChanged += LinkedOrderModelOnOrderChanged;
			}
		}

		/// <summary>
		/// Undoes the subscriptions made when the model was set and stops the trade view model; the
		/// OrderClosed and TradeClosed handlers stay attached until DoDispose.
		/// </summary>
		public override void DoStop()
		{
			if (LinkedOrderModel != null)
				LinkedOrderModel.OrderChanged -= LinkedOrderModelOnOrderChanged;

			if (TradeViewModel != null)
				TradeViewModel.OnStop();

			if (EditableOrder != null)
				((INotifyPropertyChanged)EditableOrder).PropertyChanged -= EditableOrderOnPropertyChanged;

			if (MarketViewModel != null && MarketViewModel.Market != null)
			{
				MarketViewModel.Market.OrderCancellingResponseReceived -= MarketOnOrderCancellingResponseReceived;
				MarketViewModel.Market.OrderEditingResponseReceived -= MarketOnOrderEditingResponseReceived;
			}

			base.DoStop();
		}

		/// <summary>
		/// Removes the remaining model and trade handlers, then disposes the trade view model and
		/// clears it, which raises a change for TradeViewModel.
		/// </summary>
		protected override void DoDispose()
		{
			if (LinkedOrderModel != null)
				LinkedOrderModel.OrderClosed -= LinkedOrderModelOnOrderModelClosed;

			if (TradeViewModel != null)
			{
				TradeViewModel.TradeClosed -= TradeViewModelOnTradeClosed;
				TradeViewModel.Dispose();
				TradeViewModel = null;
			}

			base.DoDispose();
		}

		private void LinkedOrderModelOnOrderChanged(object sender, OrderChangedEventArgs e)
		{
			// Active and AwaitingApproval (sent, not yet live) count as still live. Any other status
			// closes the screen with the not-active message.
			if (e.Order.Status != OrderStatus.Active && e.Order.Status != OrderStatus.AwaitingApproval)
				Close(TextService.SharedTextSource.GetText("ErrorOrderNotActive"));
		}

		private void TradeViewModelOnTradeClosed(object sender, TradeClosedEventArgs tradeClosedEventArgs)
		{
			// Passes the trade closing on to the base class handling.
			TradeClosed();
		}

		private void LinkedOrderModelOnOrderModelClosed(object sender, OrderClosedEventArgs orderClosedEventArgs)
		{
			// Passes the order closing on to the base class handling.
			OrderClosed();
		}
		
		/// <summary>
		/// An invalid edit publishes the joined validation errors and returns before any progress
		/// dialogue. A valid edit sends the order with the market's current price and stores the
		/// acknowledgement; the dialogue is hidden when the editing response event arrives.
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

			SubmitBookingAsync(() => MarketViewModel.Market.EditLinkedOrder(EditableOrder, MarketViewModel.Market.Price), 
				SetEditingBookingRequestAcknowledgement);
		}

		private void SetEditingBookingRequestAcknowledgement(BookingRequestAcknowledgementDto bookingRequestAcknowledgement)
		{
			EditingBookingRequestAcknowledgement = bookingRequestAcknowledgement;
		}

		/// <summary>
		/// Cancelling skips validation and sends the order as it stands.
		/// </summary>
		public virtual void SubmitCancel()
		{
			RequestShowProgressDialogue(TextSource.GetText("Cancelling"));

			SubmitBookingAsync(() => MarketViewModel.Market.CancelLinkedOrder(EditableOrder), 
				SetCancelBookingRequestAcknowledgement);
		}

		protected override bool AreLimitedRiskSettingsValid { get { return _stopOrderStateMachine.AreLimitedRiskSettingsValid; } }

		/// <summary>
		/// Fails only when the market can neither book a trade nor place a linked order; either one
		/// is enough to pass.
		/// </summary>
		protected override bool ValidateTradeTradingEntityTypeMarketViewModel(out string errorMessage)
		{
			if (!MarketViewModel.CanBookTrade && !MarketViewModel.CanPlaceLinkedOrder)
			{
				errorMessage = SharedTextSource.GetText("ErrorMarketCannotBookTradeAndOrder");
				return false;
			}

			errorMessage = null;
			return true;
		}

		private void SetCancelBookingRequestAcknowledgement(BookingRequestAcknowledgementDto bookingRequestAcknowledgement)
		{
			CancelBookingRequestAcknowledgement = bookingRequestAcknowledgement;
		}

		/// <summary>
		/// Every editing response opens the response screen. TryClose then gets the rejection
		/// reason to decide whether this screen closes.
		/// </summary>
		private void MarketOnOrderEditingResponseReceived(object sender, OrderEditingResponseEventArgs orderEditingResponseEventArgs)
		{
			RequestHideProgressDialogue();

			var orderEditingResponse = orderEditingResponseEventArgs.OrderEditingResponse;

			ShowViewModel<OrderEditingResponseViewModel>(new { orderEditingResponse = orderEditingResponse.ToJson() });

			TryClose(orderEditingResponse.RejectionReason);
		}

		/// <summary>
		/// Only a rejected cancellation gets a response screen here; a successful one relies on the
		/// order change and closed handlers.
		/// </summary>
		private void MarketOnOrderCancellingResponseReceived(object sender, OrderCancellingResponseEventArgs orderCancellingResponseEventArgs)
		{
			RequestHideProgressDialogue();

			var orderCancellingResponse = orderCancellingResponseEventArgs.OrderCancellingResponse;
			if (orderCancellingResponse.RejectionReason != OrderRejectionReason.None)
				ShowViewModel<OrderCancellingResponseViewModel>(new { orderCancellingResponse = orderCancellingResponse.ToJson() });
		}

		/// <summary>
		/// OrderEditable depends on MarketViewModel state, so it is re-raised after each market
		/// check.
		/// </summary>
		protected override void CheckIsMarketViewModelValid()
		{
			base.CheckIsMarketViewModelValid();

			RaisePropertyChanged(() => OrderEditable);
		}

		private void EditableOrderOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// Only Status feeds OrderEditable, so other order property changes are ignored.
			if (propertyChangedEventArgs.PropertyName == "Status")
			{
				RaisePropertyChanged(() => OrderEditable);
			}
		}
	}
}
