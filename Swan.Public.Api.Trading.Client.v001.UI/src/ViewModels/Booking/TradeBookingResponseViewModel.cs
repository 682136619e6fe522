/*
 * Turns a trade booking response, given as JSON or as a TradeBookingResponseDto, into bindable
 * state: the request and market details, the rejection reason, the opened trade with its first
 * stop and first limit order, and the closed trades. Init parses the JSON and hands the DTO to
 * Update. Update sets the scalar properties and then calls CustomUpdate, which builds the child
 * view models only when the booking was not rejected. Each property setter raises PropertyChanged
 * and its own changed event only when the value differs. ToDto rebuilds a DTO from the current
 * state, and Equals and GetHashCode compare the same fields.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public class TradeBookingResponseViewModel : BookingResponseViewModelBase, IUpdatableViewModel<TradeBookingResponseDto>, IEquatable<TradeBookingResponseViewModel>
    {
        #region Constructor

        /// <summary>
        /// Both collections start empty so that CustomUpdate can add to them, and ToDto and
        /// GetHashCode can read them, even for a rejected response.
        /// </summary>
        public TradeBookingResponseViewModel(IViewModelService viewModelService) : base(viewModelService)
        {
            ClosedTrades = new ObservableCollection<ClosedTradeViewModel>();
            OpenedOrders = new ObservableCollection<OpenedOrderViewModel>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Was this trade booking request rejected?
        /// </summary>
        public bool Rejected
        {
            // Any reason other than None counts as rejected, and such a response never gets child
            // view models from CustomUpdate.
            get { return RejectionReason != TradeRejectionReason.None; }
        }

        public OpenedOrderViewModel StopOrder { get; private set; }

        public OpenedOrderViewModel LimitOrder { get; private set; }

        /// <summary>
        /// Uses the same test as Rejected to pick the localized text keyed "Rejection" or
        /// "Confirmation".
        /// </summary>
        public override string Title
        {
            get
            {
                return RejectionReason != TradeRejectionReason.None
                           ? TextSource.GetText("Rejection")
                           : TextSource.GetText("Confirmation");
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// A null string throws ArgumentNullException before any parsing; otherwise the parsed DTO
        /// is applied through Update.
        /// </summary>
        public void Init(string tradeBookingResponse)
        {
            if (tradeBookingResponse == null)
            {
                throw new ArgumentNullException("tradeBookingResponse", "No response to display");
            }

            var response = tradeBookingResponse.FromJson<TradeBookingResponseDto>();
            Update(response);
        }

        /// <summary>
        /// Builds child view models only for a response that is present, not rejected and carries
        /// an opened trade; otherwise OpenedTrade, the orders and ClosedTrades keep what they held.
        /// Each currency is looked up in Configuration.Currencies by the DTO's CurrencyId.
        /// </summary>
        private void CustomUpdate(TradeBookingResponseDto update)
        {
            if (update != null && update.RejectionReason == TradeRejectionReason.None && update.OpenedTrade != null)
            {
                // Replaces any previous OpenedTrade through its setter, which raises events only
                // if the new one does not compare equal.
                OpenedTrade = new OpenedTradeViewModel(TextService, update.OpenedTrade,
                                                       ViewModelService.ClientService.Configuration.Currencies[
                                                           update.OpenedTrade.CurrencyId]);

                // Only the first Stop order is taken, and orders of other types are not shown
                // here; a null OpenedOrders list yields none. The order is added after whatever
                // OpenedOrders already holds.
                var stopOrder = update.OpenedOrders == null ? null : update.OpenedOrders.FirstOrDefault(x => x.OrderType == OrderType.Stop);
                if (stopOrder != null)
                {
                    StopOrder = new OpenedOrderViewModel(TextService, stopOrder,
                                                         ViewModelService.ClientService.Configuration.Currencies[
                                                             stopOrder.CurrencyId]);
                    OpenedOrders.Add(StopOrder);
                }

                // The first Limit match wins; with both types present, OpenedOrders ends with the
                // stop order before the limit order.
                var limitOrder = update.OpenedOrders == null ? null : update.OpenedOrders.FirstOrDefault(x => x.OrderType == OrderType.Limit);
                if (limitOrder != null)
                {
                    LimitOrder = new OpenedOrderViewModel(TextService, limitOrder,
                                                          ViewModelService.ClientService.Configuration.Currencies[
                                                              limitOrder.CurrencyId]);
                    OpenedOrders.Add(LimitOrder);
                }

                // Relies on update.OpenedTrade, which the enclosing check has already ensured is
                // not null.
                AddAllClosedTrades(update);
            }
        }

        /// <summary>
        /// Wraps each closed trade using the opened trade's currency rather than one of its own; a
        /// null ClosedTrades list adds nothing. When ClosedTrades is non-null, update.OpenedTrade
        /// must be set for the currency lookup.
        /// </summary>
        private void AddAllClosedTrades(TradeBookingResponseDto update)
        {
            if (update.ClosedTrades != null)
            {
                foreach (var closedTrade in update.ClosedTrades)
                {
                    ClosedTrades.Add(new ClosedTradeViewModel(TextService, closedTrade,
                                                              ViewModelService.ClientService.
                                                                  Configuration.Currencies[
                                                                      update.OpenedTrade.CurrencyId],
                                                              ViewModelService));
                }
            }
        }

        /// <summary>
        /// The update must not be null, since its fields are read before any check. Scalar
        /// properties change first, then an existing OpenedTrade is updated in place, and then
        /// CustomUpdate runs and may replace it.
        /// </summary>
        public virtual void Update(TradeBookingResponseDto update)
        {
            RequestId = update.RequestId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            RejectionReason = update.RejectionReason;

            if (OpenedTrade != null)
            {
                OpenedTrade.Update(update.OpenedTrade);
            }

            CustomUpdate(update);
        }

        #endregion

        #region Public properties

        Guid _requestId;
        public Guid RequestId
        {
            get
            {
                return _requestId;
            }
            set
            {
                // Guid compares by value, so assigning the same id raises nothing.
                if (value != _requestId)
                {
                    _requestId = value;
                    RaisePropertyChanged(() => RequestId);
                    InvokeRequestIdChanged();
                }
            }
        }
        public event EventHandler RequestIdChanged;
        private void InvokeRequestIdChanged()
        {
            // Copying the delegate to a local keeps a handler removed on another thread between
            // the null check and the call from causing a NullReferenceException.
            var eh = RequestIdChanged;
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

        int _marketId;
        public int MarketId
        {
            get
            {
                return _marketId;
            }
            set
            {
                if (value != _marketId)
                {
                    _marketId = value;
                    RaisePropertyChanged(() => MarketId);
                    InvokeMarketIdChanged();
                }
            }
        }
        public event EventHandler MarketIdChanged;
        private void InvokeMarketIdChanged()
        {
            var eh = MarketIdChanged;
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

        string _marketName;
        public string MarketName
        {
            get
            {
                return _marketName;
            }
            set
            {
                // String != compares contents, so an equal string held in a different instance
                // raises no events.
                if (value != _marketName)
                {
                    _marketName = value;
                    RaisePropertyChanged(() => MarketName);
                    InvokeMarketNameChanged();
                }
            }
        }
        public event EventHandler MarketNameChanged;
        private void InvokeMarketNameChanged()
        {
            var eh = MarketNameChanged;
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

        TradeRejectionReason _rejectionReason;
        public TradeRejectionReason RejectionReason
        {
            get
            {
                return _rejectionReason;
            }
            set
            {
                if (value != _rejectionReason)
                {
                    _rejectionReason = value;
                    RaisePropertyChanged(() => RejectionReason);
                    InvokeRejectionReasonChanged();
                }
            }
        }
        public event EventHandler RejectionReasonChanged;
        private void InvokeRejectionReasonChanged()
        {
            var eh = RejectionReasonChanged;
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

        OpenedTradeViewModel _openedTrade;
        public OpenedTradeViewModel OpenedTrade
        {
            get
            {
                return _openedTrade;
            }
            set
            {
                // Uses Equals rather than !=, so a new view model that compares equal to the
                // current one is not stored and raises nothing.
                if (!Equals(value, _openedTrade))
                {
                    _openedTrade = value;
                    RaisePropertyChanged(() => OpenedTrade);
                    InvokeOpenedTradeChanged();
                }
            }
        }
        public event EventHandler OpenedTradeChanged;
        private void InvokeOpenedTradeChanged()
        {
            var eh = OpenedTradeChanged;
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

        ObservableCollection<OpenedOrderViewModel> _openedOrders;
        public ObservableCollection<OpenedOrderViewModel> OpenedOrders
        {
            get
            {
                return _openedOrders;
            }
            set
            {
                // For a collection != compares references, so a different instance with the same
                // items still raises both events.
                if (value != _openedOrders)
                {
                    _openedOrders = value;
                    RaisePropertyChanged(() => OpenedOrders);
                    InvokeOpenedOrdersChanged();
                }
            }
        }
        public event EventHandler OpenedOrdersChanged;
        private void InvokeOpenedOrdersChanged()
        {
            var eh = OpenedOrdersChanged;
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }

        ObservableCollection<ClosedTradeViewModel> _closedTrades;
        public ObservableCollection<ClosedTradeViewModel> ClosedTrades
        {
            get
            {
                return _closedTrades;
            }
            set
            {
                if (value != _closedTrades)
                {
                    _closedTrades = value;
                    RaisePropertyChanged(() => ClosedTrades);
                    InvokeClosedTradesChanged();
                }
            }
        }
        public event EventHandler ClosedTradesChanged;
        private void InvokeClosedTradesChanged()
        {
            var eh = ClosedTradesChanged;
            if (eh != null)
            {
                eh(this, EventArgs.Empty);
            }
        }
        #endregion
        #region ToDto

        /// <summary>
        /// OpenedTrade must be set, since its ToDto is called without a null check; both lists are
        /// rebuilt from each item's ToDto in collection order.
        /// </summary>
        public TradeBookingResponseDto ToDto()
        {
            var dto = new TradeBookingResponseDto(RequestId, MarketId, MarketName, RejectionReason, OpenedTrade.ToDto(), OpenedOrders.Select(li => li.ToDto()).ToList(), ClosedTrades.Select(li => li.ToDto()).ToList());
            return dto;
        }

        #endregion
        #region Equals and GetHash

        /// <summary>
        /// Two null market names, or two null opened trades, compare equal here.
        /// </summary>
        public bool Equals(TradeBookingResponseViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Collections are compared element by element, and GetHashCode hashes their counts.
            return
                RequestId == other.RequestId &&
                MarketId == other.MarketId &&
                string.Equals(MarketName, other.MarketName) &&
                RejectionReason == other.RejectionReason &&
                Equals(OpenedTrade, other.OpenedTrade) &&
                OpenedOrders.ListEquals(other.OpenedOrders) &&
                ClosedTrades.ListEquals(other.ClosedTrades);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a subclass instance never equals this type
            // even with identical fields.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((TradeBookingResponseViewModel) obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow instead of throwing, even in a
            // checked build.
            unchecked
            {
                var hashCode = RequestId.GetHashCode();
                // Each step multiplies by 397 and XORs in the next field; for example, a running
                // hash of 1 and a MarketId of 5 give 1 * 397 = 397, then 397 ^ 5 = 392.
                hashCode = (hashCode * 397) ^ MarketId;
                hashCode = (hashCode * 397) ^ (MarketName != null ? MarketName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int) RejectionReason;
                hashCode = (hashCode*397) ^ (OpenedTrade != null ? OpenedTrade.GetHashCode() : 0);
                // Lists of equal length but different items therefore hash alike, and Equals then
                // tells them apart.
                hashCode = (hashCode*397) ^ (OpenedOrders !=null?OpenedOrders.Count:0);
                hashCode = (hashCode*397) ^ (ClosedTrades !=null?ClosedTrades.Count:0);
                return hashCode;
            }
        }

        #endregion
    }
}
