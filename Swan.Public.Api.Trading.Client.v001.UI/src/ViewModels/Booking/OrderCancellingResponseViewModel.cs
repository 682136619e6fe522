/*
 * Presents the outcome of an order cancellation request for binding. Init parses a JSON string
 * into an OrderCancellingResponseDto, builds the nested cancelled-order view model when the DTO
 * carries one, and then pushes the DTO's values through Update. Each settable property raises the
 * base class's property-changed notification and then its own event, and does so only when the
 * value actually differs. ToDto turns the current state back into a DTO, while Equals and
 * GetHashCode compare and hash the same five values.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    using Swan.Public.Api.Trading.Model.v001.Booking;
    using System;
    using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
    using Swan.Public.Api.Trading.Client.v001.UI.Services;

    public class OrderCancellingResponseViewModel : BookingResponseViewModelBase, IUpdatableViewModel<OrderCancellingResponseDto>, IEquatable<OrderCancellingResponseViewModel>
    {
        #region Private properties

        private Guid _requestId;
        private Int32 _marketId;
        private String _marketName;
        private OrderRejectionReason _rejectionReason;
        private CancelledOrderViewModel _cancelledOrder;

        #endregion Private properties

        #region Public properties

        /// <summary>
        /// Computed on each read, so a reason of None reads as not rejected and any other reason
        /// reads as rejected; it has no backing field or change event of its own.
        /// </summary>
        public Boolean Rejected { get { return RejectionReason != OrderRejectionReason.None; } }

        #endregion Public properties

        public OrderCancellingResponseViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }

        public void Init(String orderCancellingResponse)
        {
            // An empty string is refused like null, both with ArgumentNullException, before any
            // parsing is tried.
            if (String.IsNullOrEmpty(orderCancellingResponse))
            {
                throw new ArgumentNullException("orderCancellingResponse", "No response to display");
            }
            var orderCancellingResponseDto = orderCancellingResponse.FromJson<OrderCancellingResponseDto>();
            // Only Init creates the nested view model, because Update refreshes an existing one
            // but never builds it.
            if (orderCancellingResponseDto.CancelledOrder != null)
            {
                CancelledOrder = new CancelledOrderViewModel(orderCancellingResponseDto.CancelledOrder);
            }
            // Runs after CancelledOrder is built so that the shared Update path also passes this
            // same DTO to the new cancelled order.
            Update(orderCancellingResponseDto);
        }

        #region IUpdatableViewModel<OrderCancellingResponseDto> implementation

        /// <summary>
        /// Every assignment goes through a setter, so re-applying an identical DTO raises no
        /// notifications for the four scalar properties.
        /// </summary>
        public virtual void Update(OrderCancellingResponseDto update)
        {
            RequestId = update.RequestId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            RejectionReason = update.RejectionReason;
            if (CancelledOrder != null)
            {
                CancelledOrder.Update(update.CancelledOrder);
            }
        }

        #region Request Id

        public Guid RequestId
        {
            get { return _requestId; }
            set
            {
                // All setters follow this pattern: write the field, raise PropertyChanged, then
                // fire the specific event, and only on a real change, so handlers already see the
                // new value.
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
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null reference.
            var handler = RequestIdChanged;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion Request Id

        #region Market Id

        public Int32 MarketId
        {
            get { return _marketId; }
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
            var handler = MarketIdChanged;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion Market Id

        #region Market Name

        public String MarketName
        {
            get { return _marketName; }
            set
            {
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
            var handler = MarketNameChanged;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion Market Name

        #region Rejection Reason

        public OrderRejectionReason RejectionReason
        {
            get { return _rejectionReason; }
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
            var handler = RejectionReasonChanged;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion Rejection Reason

        #region CancelledOrder

        public CancelledOrderViewModel CancelledOrder
        {
            get { return _cancelledOrder; }
            set
            {                
                // The static Object.Equals is used here, so an incoming instance that is equal by
                // value does not replace the current one, no event fires, and the old instance
                // stays bound.
                if (!Equals(value, _cancelledOrder))
                {
                    _cancelledOrder = value;
                    RaisePropertyChanged(() => CancelledOrder);
                    InvokeCancelledOrderChanged();
                }
            }
        }

        public event EventHandler CancelledOrderChanged;

        private void InvokeCancelledOrderChanged()
        {
            var handler = CancelledOrderChanged;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion CancelledOrder

        public OrderCancellingResponseDto ToDto()
        {
            // A response loaded without a cancelled order gives a DTO with no cancelled order.
            OrderCancellingResponseDto orderCancellingResponseDto = new OrderCancellingResponseDto(RequestId, MarketId, MarketName, RejectionReason, CancelledOrder != null ? CancelledOrder.ToDto() : null);
            return orderCancellingResponseDto;
        }

        #endregion IUpdatableViewModel<OrderCancellingResponseDto> implementation

        #region IEquatable<OrderCancellingResponseViewModel> implementation

        public Boolean Equals(OrderCancellingResponseViewModel other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The strings compare ordinally through String.Equals, and the nested view models
            // through their own Equals, with two nulls counting as equal.
            return RequestId == other.RequestId && MarketId == other.MarketId && String.Equals(MarketName, other.MarketName) && RejectionReason == other.RejectionReason && Object.Equals(CancelledOrder, other.CancelledOrder);
        }

        public override Boolean Equals(Object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The runtime types must match exactly, so a derived-class instance never equals a
            // plain instance, even with identical values.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((OrderCancellingResponseViewModel)obj);
        }

        public override Int32 GetHashCode()
        {
            unchecked
            {
                // The same values that Equals uses are folded in with the multiplier 397, and
                // overflow wraps inside unchecked. For example, with a RequestId hash of 1 and a
                // MarketId of 2, the first step gives 397 ^ 2 = 399. Because every input is
                // settable, the hash changes whenever one of them changes.
                Int32 hashCode = RequestId.GetHashCode();
                hashCode = (hashCode * 397) ^ MarketId;
                hashCode = (hashCode * 397) ^ (MarketName != null ? MarketName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Int32)RejectionReason;
                hashCode = (hashCode * 397) ^ (CancelledOrder != null ? CancelledOrder.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion IEquatable<OrderCancellingResponseViewModel> implementation
    }
}
