/*
 * Holds one order-change response for display and keeps it current as new DTOs arrive. Init parses
 * the JSON, builds the edited order view model with its currency, then calls Update. Update copies
 * the scalar fields through their setters, which raise PropertyChanged and a per-property event
 * only on a real change, then refreshes the edited order if one exists. ExpiryUtc and ExpiryLocal
 * are computed on each read, from the edited order's expiry and the account's UTC offset. ToDto
 * rebuilds a DTO from the current values, and Equals and GetHashCode compare the same five fields.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    using Swan.Public.Api.Trading.Model.v001;
    using Swan.Public.Api.Trading.Model.v001.Booking;
    using System;
    using ValueConverters;
    using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
    using Swan.Public.Api.Trading.Client.v001.UI.Services;
    using Swan.Public.Api.Trading.Client.v001.UI.Utilities;

    /// <summary>
    /// Shows the broker's answer to an order-change request, with expiry shown in account time and
    /// device time.
    /// </summary>
    public class OrderEditingResponseViewModel : BookingResponseViewModelBase, IUpdatableViewModel<OrderEditingResponseDto>, IEquatable<OrderEditingResponseViewModel>
    {
        #region Private properties

        /// <summary>
        /// Backing fields start at their defaults until Init or Update writes them through the
        /// setters, so each write can notify bindings.
        /// </summary>
        private Guid _requestId;
        private Int32 _marketId;
        private String _marketName;
        private OrderRejectionReason _rejectionReason;
        private EditedOrderViewModel _editedOrder;

        #endregion Private properties

        #region Constructors

        public OrderEditingResponseViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// Read fresh from RejectionReason on every access, so any value other than None, including
        /// one unknown to the view, counts as rejected.
        /// </summary>
        public Boolean Rejected { get { return RejectionReason != OrderRejectionReason.None; } }

        public Boolean HasContingents
        {
            get
            {
                // An order has contingents when either the stop or the limit distance is present;
                // both may be null.
                return EditedOrder != null && (EditedOrder.ContingentStopDistance != null || EditedOrder.ContingentLimitDistance != null);
            }
        }

        public Boolean IsStop
        {
            // False when no edited order exists, so a response without an order never shows as a
            // stop.
            get { return EditedOrder != null && EditedOrder.OrderType == OrderType.Stop; }
        }

        public DateTime? ExpiryUtc
        {
            get
            {
                // Without an order or an expiry there is nothing to convert, so both expiry
                // properties give null here.
                if (EditedOrder == null || EditedOrder.ExpiryDateTime == null)
                {
                    return null;
                }

                // Subtracts the account's UTC offset. For example, an offset of 60 minutes turns
                // 14:00 into 13:00 UTC. This treats ExpiryDateTime as account-local time.
                return TimeZoneConverter.ApplyOffset(EditedOrder.ExpiryDateTime, -ViewModelService.ClientService.AccountModel.Account.UtcOffsetMinutes);
            }
        }

        public DateTime? ExpiryLocal
        {
            get
            {
                // The account-local expiry is converted through UTC; a null one is still passed to
                // the converter, so the result depends on how the converter handles null.
                if (EditedOrder == null)
                {
                    return null;
                }

                // The converter gets the already-converted UTC value, and a new converter is built
                // on each read. Its object result is cast to DateTime?.
                return(DateTime?) new DateTimeToDeviceTimeZoneValueConverter(null).Convert(ExpiryUtc, null, null, null);

            }
        }

        /// <summary>
        /// Read from the text service's settings on every access rather than cached, so the value
        /// follows the current setting.
        /// </summary>
        public Boolean ShowOrderType { get { return TextSource.GetBoolSetting("ShowOrderType"); } }

        #endregion Public properties

        /// <summary>
        /// Must run before the view reads the order-dependent properties, because HasContingents,
        /// IsStop and both expiry values depend on EditedOrder being built here.
        /// </summary>
        public void Init(String orderEditingResponse)
        {
            if (String.IsNullOrEmpty(orderEditingResponse))
            {
                // Thrown before deserialising, so a missing response leaves every field at its
                // default and creates no order model.
                throw new ArgumentNullException("orderEditingResponse", "No response to display");
            }

            // Deserialised before the currency lookup, and the currency comes from the order's
            // CurrencyId. An id missing from the configured currencies throws here, before any
            // property is set.
            var orderEditingResponseDto = orderEditingResponse.FromJson<OrderEditingResponseDto>();
            if (orderEditingResponseDto.EditedOrder != null)
            {
                var currency = ViewModelService.ClientService.Configuration.Currencies[orderEditingResponseDto.EditedOrder.CurrencyId];

                // Assigned through the setter, so building the model raises PropertyChanged and
                // EditedOrderChanged. The model receives the text service, the order DTO and the
                // looked-up currency.
                EditedOrder = new EditedOrderViewModel(TextService, orderEditingResponseDto.EditedOrder, currency);
            }

            // Runs after EditedOrder exists, so the first Update also refreshes it from the same
            // DTO.
            Update(orderEditingResponseDto);
        }

        #region IUpdatableViewModel<OrderEditingResponseDto> implementation

        /// <summary>
        /// Fields are set in a fixed order and each setter checks for change. For example, a DTO
        /// that differs from the current state only in MarketName raises just MarketNameChanged,
        /// and handlers for it already see the new RequestId and MarketId.
        /// </summary>
        public virtual void Update(OrderEditingResponseDto update)
        {
            RequestId = update.RequestId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            RejectionReason = update.RejectionReason;
            // The edited order model is built only in Init. Later DTOs can update it but never
            // create it.
            if (EditedOrder != null)
            {
                // The order DTO is passed even when it is null, so handling a missing order is
                // left to the order view model.
                EditedOrder.Update(update.EditedOrder);
            }
        }

        #region Request Id

        public Guid RequestId
        {
            get { return _requestId; }
            set
            {
                // Guid is compared by value, so the same id from a repeated Update raises nothing.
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
            // The delegate is copied first so a handler removed on another thread between the
            // check and the call cannot cause a null call.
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
                // String inequality compares text, so an equal string from a new DTO raises
                // nothing, but null and empty count as different.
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
                // Enum values compare by number, so only a different reason raises
                // RejectionReasonChanged, which also changes what Rejected returns.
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

        #region EditedOrder

        public EditedOrderViewModel EditedOrder
        {
            get { return _editedOrder; }
            set
            {                
                // Value equality via Object.Equals: an equal replacement is dropped and raises no
                // change.
                if (!Equals(value, _editedOrder))
                {
                    _editedOrder = value;
                    RaisePropertyChanged(() => EditedOrder);
                    InvokeEditedOrderChanged();
                }
            }
        }

        public event EventHandler EditedOrderChanged;

        private void InvokeEditedOrderChanged()
        {
            var handler = EditedOrderChanged;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion EditedOrder

        /// <summary>
        /// Builds a new DTO from the current property values, so after Init and Updates it reflects
        /// the latest state rather than the parsed input.
        /// </summary>
        public OrderEditingResponseDto ToDto()
        {
            // A response without an edited order carries no edited order DTO.
            OrderEditingResponseDto orderEditingResponseDto = new OrderEditingResponseDto(RequestId, MarketId, MarketName, RejectionReason, EditedOrder != null ? EditedOrder.ToDto() : null);
            return orderEditingResponseDto;
        }

        #endregion IUpdatableViewModel<OrderEditingResponseDto> implementation

        #region IEquatable<OrderEditingResponseViewModel> implementation

        public Boolean Equals(OrderEditingResponseViewModel other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // String.Equals and Object.Equals both accept nulls, so two responses with no market
            // name or no edited order still compare equal.
            return RequestId == other.RequestId && MarketId == other.MarketId && String.Equals(MarketName, other.MarketName) && RejectionReason == other.RejectionReason && Object.Equals(EditedOrder, other.EditedOrder);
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
            // An exact type match is required, so a subclass instance never equals a base instance
            // even when every field matches.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((OrderEditingResponseViewModel)obj);
        }

        public override Int32 GetHashCode()
        {
            // Unchecked lets each multiplication by 397 wrap instead of throwing if overflow
            // checking is turned on for the build.
            unchecked
            {
                // Same fields and order as Equals. The hash moves whenever those fields change
                // through Update.
                Int32 hashCode = RequestId.GetHashCode();
                hashCode = (hashCode * 397) ^ MarketId;
                hashCode = (hashCode * 397) ^ (MarketName != null ? MarketName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Int32)RejectionReason;
                hashCode = (hashCode * 397) ^ (EditedOrder != null ? EditedOrder.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion IEquatable<OrderEditingResponseViewModel> implementation
    }
}
