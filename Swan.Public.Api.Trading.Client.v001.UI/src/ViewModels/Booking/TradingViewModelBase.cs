/*
 * Drives booking screens for one market: when started it loads the market model for MarketId,
 * wraps it in a MarketViewModel, and closes the screen with an error text whenever the market or
 * the limited-risk settings stop allowing the chosen kind of booking (trade, order or linked
 * order). Init(int) must set MarketId before DoStart, which subscribes to market-info messages and
 * starts the load. Subclasses submit through SubmitBookingAsync, which checks CanSubmitBooking,
 * clears it while the request runs, and restores it on error or on a rejection passed to TryClose.
 * DoStop and DoDispose undo the subscriptions and release the market view model.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Cirrious.MvvmCross.Plugins.Messenger;
using Cirrious.MvvmCross.ViewModels;
using JetBrains.Annotations;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public abstract class TradingViewModelBase : ValidatedAsyncClientViewModel
    {
        /// <summary>
        /// Keeps the messenger token referenced for the life of the screen, since an MvvmCross
        /// messenger subscription lasts only while its token is held; DoStop disposes it to end the
        /// subscription.
        /// </summary>
        [UsedImplicitly] private MvxSubscriptionToken _showMarketInfoMessageSubscription;
        private MarketViewModel marketViewModel;
        private MarketBuySellViewModel marketBuySellViewModel;
        private OrderSettingsViewModel _orderSettingsViewModel;
        private LimitedRiskSettingsViewModel _limitedRiskSettingsViewModel;
        private bool _canSubmitBooking;

        /// <summary>
        /// Set by Init(int) before DoStart; TryGetMarketModel and LoadMarketModel look the market
        /// up by it, so a screen started without Init queries market 0.
        /// </summary>
        public int MarketId { get; protected set; }

        public MarketViewModel MarketViewModel
        {
            get { return marketViewModel; }
            // The screen owns the market view model it holds: replacing it, including with null,
            // detaches every handler this class may have attached and disposes the old instance.
            // The reference check stops a repeated assignment of the same instance from disposing
            // the object still in use.
            private set
            {
                if (ReferenceEquals(marketViewModel, value))
                {
                    return;
                }

                var oldMarketViewModel = marketViewModel;
                if (oldMarketViewModel != null)
                {
                    oldMarketViewModel.AllowGuaranteedOrdersChanged -= CheckAreLimitedRiskSettingsValid;
                    oldMarketViewModel.MarketStatusChanged -= CheckIsMarketViewModelValid;
                    oldMarketViewModel.TradingStateChanged -= CheckIsMarketViewModelValid;
                    oldMarketViewModel.MarketRemoved -= MarketViewModelOnMarketRemoved;
                    // PropertyChanged is attached only in TrySetMarketModel, but it is removed
                    // here as well so a replaced market can no longer trigger Validate.
                    oldMarketViewModel.PropertyChanged -= MarketViewModelOnPropertyChanged;

                    oldMarketViewModel.Dispose();
                }

                marketViewModel = value;

                if (MarketViewModel != null)
                {

                    // These handlers are detached, and the market view model disposed, when it is
                    // replaced, which DoDispose does with null.
                    marketViewModel.MarketRemoved += MarketViewModelOnMarketRemoved;
                    marketViewModel.TradingStateChanged += CheckIsMarketViewModelValid;
                    marketViewModel.MarketStatusChanged += CheckIsMarketViewModelValid;
                    marketViewModel.AllowGuaranteedOrdersChanged += CheckAreLimitedRiskSettingsValid;
                }

                RaisePropertyChanged(() => MarketViewModel);
            }
        }

        public MarketBuySellViewModel MarketBuySellViewModel
        {
            get { return marketBuySellViewModel; }
            // Every change on the inner buy/sell view model is re-raised as a change of this
            // property so bindings to its nested values refresh; value must be non-null because a
            // handler is attached to it at once.
            protected set
            {
                marketBuySellViewModel = value;
                marketBuySellViewModel.PropertyChanged += (sender, args) => RaisePropertyChanged(() => MarketBuySellViewModel);
                RaisePropertyChanged(() => MarketBuySellViewModel);
            }
        }

        public BookingRequestAcknowledgementDto BookingRequestAcknowledgement { get; protected set; }

        public OrderSettingsViewModel OrderSettingsViewModel
        {
            get { return _orderSettingsViewModel; }
            private set
            {
                _orderSettingsViewModel = value;
                RaisePropertyChanged(() => OrderSettingsViewModel);
            }
        }

        public LimitedRiskSettingsViewModel LimitedRiskSettingsViewModel
        {
            get { return _limitedRiskSettingsViewModel; }
            private set
            {
                _limitedRiskSettingsViewModel = value;
                RaisePropertyChanged(() => LimitedRiskSettingsViewModel);
            }
        }

        /// <summary>
        /// False while a booking request is in flight, and until TrySetMarketModel's market and
        /// limited-risk checks pass; the equality check raises PropertyChanged only on a real
        /// change.
        /// </summary>
        public virtual bool CanSubmitBooking
        {
            get { return _canSubmitBooking; }
            set
            {
                if (_canSubmitBooking == value)
                {
                    return;
                }

                _canSubmitBooking = value;
                RaisePropertyChanged(() => CanSubmitBooking);
            }
        }

        protected TradingEntityType TradingEntityType { get; private set; }

        /// <summary>
        /// Chains to the other constructor first, so the order and limited-risk settings view
        /// models exist before the market view model is assigned and its handlers attached.
        /// </summary>
        protected internal TradingViewModelBase(MarketViewModel marketViewModel, TradingEntityType tradingEntityType, IViewModelService viewModelService = null)
            : this(tradingEntityType, viewModelService)
        {
            MarketViewModel = marketViewModel;
        }

        protected TradingViewModelBase(TradingEntityType tradingEntityType, IViewModelService viewModelService)
            : base(viewModelService)
        {
            TradingEntityType = tradingEntityType;

            OrderSettingsViewModel = new OrderSettingsViewModel(ViewModelService.ClientService.SwanClient.OrderSettings);
            LimitedRiskSettingsViewModel = new LimitedRiskSettingsViewModel(ViewModelService.ClientService.SwanClient.LimitedRiskSettings);
        }

        public void Init(int marketId)
        {
            MarketId = marketId;
        }

        /// <summary>
        /// Replaces the buy/sell view model with one for the given direction, which raises a
        /// property change for it.
        /// </summary>
        public virtual void Init(TradeDirection direction)
        {
            MarketBuySellViewModel = new MarketBuySellViewModel(direction);
        }

        /// <summary>
        /// Order matters: base start first, then the message subscription, then the market load
        /// that depends on MarketId.
        /// </summary>
        public override void DoStart()
        {
            base.DoStart();

            _showMarketInfoMessageSubscription = MessengerService.Messenger.Subscribe<ShowMarketInfoMessage>(ShowMarketInfoMessageReceived);

            AsyncLoad();
        }

        private void ShowMarketInfoMessageReceived(ShowMarketInfoMessage marketInfoMessage)
        {
            // Opens market info for the current market with no trade direction; the anonymous
            // object's property names carry the values for the target view model's init
            // parameters.
            ShowViewModel<MarketInfoViewModel>(new { marketId = MarketId, direction = TradeDirection.None });
        }

        protected virtual void AsyncLoad()
        {
            // Passes the loader, a lookup that does not load, and SetMarketModel as the result
            // handler, all keyed on MarketId, with "ProgressMessage" as the progress text key.
            TryLoadAsync(LoadMarketModel, TryGetMarketModel, SetMarketModel, "ProgressMessage");
        }

        protected bool TryGetMarketModel(out IMarketModel marketModel)
        {
            return ViewModelService.MarketService.TryGetMarketModel(MarketId, out marketModel);
        }

        protected IMarketModel LoadMarketModel()
        {
            return LoadModel(() => ViewModelService.MarketService.GetMarketModel(MarketId));
        }

        private void SetMarketModel(IMarketModel marketModel)
        {
            TrySetMarketModel(marketModel);
        }

        /// <summary>
        /// Returns false for a null model. Otherwise it builds a new MarketViewModel, disposing any
        /// previous one through the setter, and checks the market for TradingEntityType; only when
        /// that check and the limited-risk check both pass does it start reacting to market
        /// property changes, reset the band to zero, enable submission and listen for reconnects.
        /// The return value reflects the market check alone.
        /// </summary>
        protected virtual bool TrySetMarketModel(IMarketModel marketModel)
        {
            if (marketModel == null)
            {
                return false;
            }

            MarketViewModel = new MarketViewModel(marketModel,
                ViewModelService.ClientService.Configuration.ForceMarketBaseCurrencyForCfds,
                TextService);

            string errorMessage;

            var isMarketViewModelValid = IsMarketViewModelValid(out errorMessage);

            // With &&, the limited-risk check, which closes the screen itself when it fails, runs
            // only for a valid market.
            if (isMarketViewModelValid && CheckAreLimitedRiskSettingsValid())
            {
                MarketViewModel.PropertyChanged += MarketViewModelOnPropertyChanged;

                MarketViewModel.Market.SetBand(0M);
                CanSubmitBooking = true;

                ViewModelService.ClientService.Reconnected += ClientServiceOnReconnected;
            }
            else
            {
                Close(errorMessage);
            }

            return isMarketViewModelValid;
        }

        protected bool IsMarketViewModelValid(out string errorMessage)
        {
            return IsMarketViewModelValid(TradingEntityType, out errorMessage);
        }

        /// <summary>
        /// A missing market view model counts as removed and fails first; an entity type the switch
        /// does not handle fails with a null message.
        /// </summary>
        protected bool IsMarketViewModelValid(TradingEntityType tradingEntityType, out string errorMessage)
        {
            errorMessage = null;

            if (MarketViewModel == null)
            {
                errorMessage = SharedTextSource.GetText("ErrorMarketRemoved");
                return false;
            }

            // Trades use the trade check; Order and LinkedOrder use separate market flags
            // but share one error message.
            switch (tradingEntityType)
            {
                case TradingEntityType.NotSpecified:
                    return ValidateUnspecifedTradingEntityTypeMarketViewModel(out errorMessage);
                case TradingEntityType.Trade:
                    return ValidateTradeTradingEntityTypeMarketViewModel(out errorMessage);
                case TradingEntityType.Order:
                    return ValidateOrderTradingEntityTypeMarketViewModel(out errorMessage);
                case TradingEntityType.LinkedOrder:
                    return ValidateLinkedOrderTradingEntityTypeMarketViewModel(out errorMessage);
                default:
                    return false;
            }
        }

        private bool ValidateUnspecifedTradingEntityTypeMarketViewModel(out string errorMessage)
        {
            errorMessage = GetUnspecifedTradingEntityTypeMarketViewModelErrorMessage();
            return String.IsNullOrEmpty(errorMessage);
        }

        private string GetUnspecifedTradingEntityTypeMarketViewModelErrorMessage()
        {
            // Checks run in order, so a market that can neither trade via the API nor still trade
            // reports the API message; an empty string means valid, which the caller tests with
            // IsNullOrEmpty.
            if (!MarketViewModel.TradeViaApi)
            {
                return SharedTextSource.GetText("ErrorMarketCannotTradeViaApi");
            }

            if (MarketViewModel.MarketStatus == MarketStatus.FinishedTrading)
            {
                return SharedTextSource.GetText("ErrorMarketFinishedTrading");
            }

            return String.Empty;
        }

        protected virtual bool ValidateTradeTradingEntityTypeMarketViewModel(out string errorMessage)
        {
            // The account-level text comes first: when the account cannot trade the user sees
            // "AccountCannotTrade" rather than the market's message.
            if (!MarketViewModel.CanBookTrade)
            {
                errorMessage = ViewModelService.ClientService.AccountCanTrade
                    ? SharedTextSource.GetText("ErrorMarketCannotBookTrade")
                    : SharedTextSource.GetText("AccountCannotTrade");
                return false;
            }

            errorMessage = null;
            return true;
        }

        private bool ValidateOrderTradingEntityTypeMarketViewModel(out string errorMessage)
        {
            if (!MarketViewModel.CanPlaceOrder)
            {
                errorMessage = GetOrderTradingEntityTypeMarketViewModelErrorMessage();
                return false;
            }

            errorMessage = null;
            return true;
        }

        private bool ValidateLinkedOrderTradingEntityTypeMarketViewModel(out string errorMessage)
        {
            if (!MarketViewModel.CanPlaceLinkedOrder)
            {
                errorMessage = GetOrderTradingEntityTypeMarketViewModelErrorMessage();
                return false;
            }

            errorMessage = null;
            return true;
        }

        /// <summary>
        /// Shared by the order and linked-order checks: an account that cannot place orders gets
        /// the account text, otherwise the market text.
        /// </summary>
        private string GetOrderTradingEntityTypeMarketViewModelErrorMessage()
        {
            if (!ViewModelService.ClientService.AccountCanPlaceOrder)
            {
                return SharedTextSource.GetText("AccountCannotPlaceOrder");
            }

            return SharedTextSource.GetText("ErrorMarketCannotPlaceOrder");
        }

        private void MarketViewModelOnMarketRemoved(object sender, MarketRemovedEventArgs marketRemovedEventArgs)
        {
            MarketRemoved();
        }

        private void CheckIsMarketViewModelValid(object sender, EventArgs eventArgs)
        {
            CheckIsMarketViewModelValid();
        }

        /// <summary>
        /// Wired to the market's status and trading-state events, so a market that stops accepting
        /// this entity type while the screen is open closes it with the reason.
        /// </summary>
        protected virtual void CheckIsMarketViewModelValid()
        {
            string errorMessage;
            if (!IsMarketViewModelValid(out errorMessage))
            {
                Close(errorMessage);
            }
        }

        private void CheckAreLimitedRiskSettingsValid(object sender, EventArgs e)
        {
            CheckAreLimitedRiskSettingsValid();
        }

        /// <summary>
        /// Also runs on AllowGuaranteedOrdersChanged; when the subclass's
        /// AreLimitedRiskSettingsValid is false it closes the screen with the limited-risk error
        /// and returns false.
        /// </summary>
        private bool CheckAreLimitedRiskSettingsValid()
        {
            if (AreLimitedRiskSettingsValid)
            {
                return true;
            }

            Close(SharedTextSource.GetText("ErrorLimitedRiskSettingsInvalid"));
            return false;
        }

        /// <summary>
        /// Each subclass decides which limited-risk settings fit its kind of booking; it is read at
        /// market setup and whenever guaranteed-order availability changes.
        /// </summary>
        protected abstract bool AreLimitedRiskSettingsValid { get; }

        private void MarketViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any market property change reruns validation of this screen.
            Validate();
        }

        public override void DoStop()
        {
            // Detaches the handler attached in TrySetMarketModel and calls the market's OnStop,
            // but keeps the market view model, which is released by DoDispose.
            if (MarketViewModel != null)
            {
                MarketViewModel.PropertyChanged -= MarketViewModelOnPropertyChanged;
                MarketViewModel.OnStop();
            }

            // Removing a handler that was never added has no effect, so this also holds when
            // market setup failed.
            ViewModelService.ClientService.Reconnected -= ClientServiceOnReconnected;

            if (_showMarketInfoMessageSubscription != null)
            {
                _showMarketInfoMessageSubscription.Dispose();
                // Cleared so a second DoStop skips the dispose.
                _showMarketInfoMessageSubscription = null;
            }

            base.DoStop();
        }

        protected override void DoDispose()
        {
            // The setter detaches the old market view model's handlers before disposing it, so no
            // status, trading-state or removal event can reach this view model afterwards.
            MarketViewModel = null;

            base.DoDispose();
        }

        /// <summary>
        /// Uses the default result handler, which stores the acknowledgement in
        /// BookingRequestAcknowledgement.
        /// </summary>
        protected void SubmitBookingAsync(Func<BookingRequestAcknowledgementDto> submitBooking)
        {
            SubmitBookingAsync(submitBooking, SetBookingRequestAcknowledgement);
        }

        protected void SubmitBookingAsync(Func<BookingRequestAcknowledgementDto> submitBooking,
            Action<BookingRequestAcknowledgementDto> setBookingRequestAcknowledgement)
        {
            // Guards against double submission: a second call while a request runs finds
            // CanSubmitBooking false and throws InvalidTradingStateException instead of sending
            // another request.
            if (!CanSubmitBooking)
            {
                throw new InvalidTradingStateException();
            }

            // Cleared before the task starts so submit disables at once;
            // HandleBookingAsyncExceptions or TryClose on a rejection turns it back on.
            CanSubmitBooking = false;

            // Subclasses detach their trading-entity events inside the background work, just
            // before the request is sent, and reattach them in
            // ResubscribeTradingEntityEventsAfterBookingError if it fails.
            Func<BookingRequestAcknowledgementDto> unsubscribeAndSubmitBooking = () =>
            {
                UnsubscribeTradingEntityEventsBeforeBooking();
                return LoadModel(submitBooking);
            };

            RunAsyncLoadTask(
                () => LoadModel(unsubscribeAndSubmitBooking),
                setBookingRequestAcknowledgement,
                HandleBookingAsyncExceptions,
                progressTextKey: "ProgressMessage");
        }

        protected virtual void UnsubscribeTradingEntityEventsBeforeBooking()
        {
        }

        /// <summary>
        /// Order: hide progress, re-enable submission, handle each flattened inner exception, then
        /// resubscribe. AggregateException.Handle rethrows the exceptions the predicate returns
        /// false for, so resubscription runs only when every inner exception was handled.
        /// </summary>
        protected void HandleBookingAsyncExceptions(AggregateException exception)
        {
            RequestHideProgressDialogue();
            CanSubmitBooking = true;
            exception.Flatten().Handle(HandleBookingAsyncExceptions);
            ResubscribeTradingEntityEventsAfterBookingError();
        }

        private bool HandleBookingAsyncExceptions(Exception ex)
        {
            if (ex is AccountRestrictedException || ex is InvalidTradingStateException)
            {
                // The text key is the exception's type name, for example
                // "AccountRestrictedException".
                ViewModelService.MessengerService.PublishErrorMessage(TextSource.GetText(ex.GetType().Name));
                return true;
            }

            // Any other exception goes to the common authentication handling, whose result decides
            // whether it counts as handled.
            return ViewModelService.AsyncService.HandleCommonAuthExceptions(ex);
        }

        protected virtual void ResubscribeTradingEntityEventsAfterBookingError()
        {
        }

        protected void SetBookingRequestAcknowledgement(BookingRequestAcknowledgementDto bookingRequestAcknowledgement)
        {
            BookingRequestAcknowledgement = bookingRequestAcknowledgement;
        }

        private void ClientServiceOnReconnected(object sender, EventArgs eventArgs)
        {
            // Wait for any pending UI calls which depend on the async load call to finish before we check to see
            // whether a submission is still pending.  This prevents the app from incorrectly checking the state of
            // CanSubmitBooking before Submit is disabled during a normal trade submission flow.
            System.Threading.Tasks.Task.Delay(3000).ContinueWith(task =>
            {
                // A null market view model means the screen was disposed; a false CanSubmitBooking
                // here means a submitted booking got no answer before the reconnect, so progress
                // is hidden and the user is told.
                if (MarketViewModel != null && !CanSubmitBooking)
                {
                    RequestHideProgressDialogue();
                    PublishErrorMessage(TextSource.GetText("ReconnectedAfterBooking"));
                }
            });
        }

        /// <summary>
        /// None means the booking was accepted: the screen closes with no message. Any other
        /// reason re-enables submission and returns false so the caller can show the rejection.
        /// </summary>
        protected bool TryClose(TradeRejectionReason rejectionReason)
        {
            if (rejectionReason == TradeRejectionReason.None)
            {
                Close(string.Empty);
                return true;
            }

            // Mirrors the error path: submission is re-enabled and entity events reattached so the
            // user can retry.
            CanSubmitBooking = true;
            ResubscribeTradingEntityEventsAfterBookingError();
            return false;
        }

        protected bool TryClose(OrderRejectionReason rejectionReason)
        {
            if (rejectionReason == OrderRejectionReason.None)
            {
                Close(string.Empty);
                return true;
            }

            CanSubmitBooking = true;
            ResubscribeTradingEntityEventsAfterBookingError();
            return false;
        }

        /// <summary>
        /// A new session command is built on each read; the base BuySellClicked does nothing until
        /// a subclass overrides it.
        /// </summary>
        public ICommand BuySellClickedCommand { get { return ViewModelService.CreateSessionCommand(BuySellClicked); } }

        protected virtual void BuySellClicked()
        {
        }
    }
}
