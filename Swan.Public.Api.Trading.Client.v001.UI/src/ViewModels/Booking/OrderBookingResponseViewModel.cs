/*
 * Builds a bindable confirmation or rejection screen from a JSON order-booking response. Init
 * parses the text and, when an opened order is present, wraps it with the currency looked up by
 * its CurrencyId. Update then copies the request, market and rejection fields and refreshes that
 * wrapped order. Computed properties such as Rejected, Title and the expiries are worked out on
 * every read and raise no notifications of their own. ToDto, Equals and GetHashCode use the four
 * scalar fields plus the opened order.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Utilities;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Client.v001.UI.ValueConverters;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public class OrderBookingResponseViewModel : BookingResponseViewModelBase, IUpdatableViewModel<OrderBookingResponseDto>, IEquatable<OrderBookingResponseViewModel>
    {
        public OrderBookingResponseViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }

        /// <summary>
        /// Any reason other than None counts as a rejection.
        /// </summary>
        public bool Rejected => RejectionReason != OrderRejectionReason.None;
        /// <summary>
        /// A contingent is present when either the stop distance or the limit distance has a value;
        /// with no opened order this is false.
        /// </summary>
        public bool HasContingents => OpenedOrder != null && (OpenedOrder.ContingentStopDistance.HasValue || OpenedOrder.ContingentLimitDistance.HasValue);
        public bool IsStop => OpenedOrder != null && OpenedOrder.OrderType == OrderType.Stop;
        /// <summary>
        /// The setting is read from the text source on every access rather than cached.
        /// </summary>
        public bool ShowOrderType => TextSource.GetBoolSetting("ShowOrderType");
        public override string Title => Rejected ? TextSource.GetText("Rejection") : TextSource.GetText("Confirmation");
        /// <summary>
        /// The text key is "OrderType" plus the enum name, so a Stop order looks up
        /// "OrderTypeStop". Unlike the checks above, this reads OpenedOrder without a null test, so
        /// it needs an opened order.
        /// </summary>
        public string OrderTypeDescription => TextSource.GetText("OrderType" + OpenedOrder.OrderType.ToString());

        public DateTime? ExpiryUtc
        {
            get
            {
                if (OpenedOrder == null) return null;
                // The existing comment's server-to-UTC step passes the account's offset negated to
                // ApplyOffset; an offset of 60 minutes is passed as -60.
                if (!OpenedOrder.ExpiryDateTime.HasValue) return null;
                // Get UTC from server time.
                return TimeZoneConverter.ApplyOffset(OpenedOrder.ExpiryDateTime.Value, -ViewModelService.ClientService.AccountModel.Account.UtcOffsetMinutes);
            }
        }

        /// <summary>
        /// The account-local expiry is converted through UTC; a missing one is passed on to the
        /// converter as null, and the cast assumes the converter returns a DateTime or null.
        /// </summary>
        public DateTime? ExpiryLocal
        {
            get
            {
                // A new converter is created on each read, and the device time zone is applied to
                // the UTC value.
                if (OpenedOrder == null) return null;
                return
                    (DateTime?)
                    new DateTimeToDeviceTimeZoneValueConverter(null).Convert(ExpiryUtc, null, null, null);
            }
        }

        public void Init(string orderBookingResponse)
        {
            // An empty string is rejected just like null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(orderBookingResponse))
                throw new ArgumentNullException("orderBookingResponse", "No response to display");

            var orderBookingResponseDto = orderBookingResponse.FromJson<OrderBookingResponseDto>();
            // The opened order is only wrapped when the response carries one; otherwise
            // OpenedOrder keeps its earlier value, which is null on a fresh instance.
            if (orderBookingResponseDto.OpenedOrder != null)
            {
                // The currency is found by indexing the configured currencies with the order's
                // CurrencyId.
                var currency = ViewModelService.ClientService.Configuration.Currencies[orderBookingResponseDto.OpenedOrder.CurrencyId];
                // This must be set before Update, because Update only refreshes an existing
                // OpenedOrder. Update then applies the same record to it again, and its setters
                // skip the unchanged values.
                OpenedOrder = new OpenedOrderViewModel(TextService, orderBookingResponseDto.OpenedOrder, currency);
            }

            Update(orderBookingResponseDto);
        }

        /// <summary>
        /// Update never creates an opened order. If none exists, the incoming one is ignored, so
        /// the first response carrying an order must come through Init.
        /// </summary>
        public virtual void Update(OrderBookingResponseDto update)
        {
            RequestId = update.RequestId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            RejectionReason = update.RejectionReason;
            if (OpenedOrder != null)
            {
                OpenedOrder.Update(update.OpenedOrder);
            }
        }

        private Guid _requestId;

        public Guid RequestId
        {
            get { return _requestId; }
            set
            {
                if (value == _requestId) return;

                _requestId = value;
                RaisePropertyChanged(() => RequestId);
                InvokeRequestIdChanged();
            }
        }

        public event EventHandler RequestIdChanged;

        private void InvokeRequestIdChanged()
        {
            EventHandler handler = RequestIdChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private int _marketId;

        public int MarketId
        {
            get { return _marketId; }
            set
            {
                if (value == _marketId) return;

                _marketId = value;
                RaisePropertyChanged(() => MarketId);
                InvokeMarketIdChanged();
            }
        }

        public event EventHandler MarketIdChanged;

        private void InvokeMarketIdChanged()
        {
            EventHandler handler = MarketIdChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private string _marketName;

        public string MarketName
        {
            get { return _marketName; }
            set
            {
                if (value == _marketName) return;

                _marketName = value;
                RaisePropertyChanged(() => MarketName);
                InvokeMarketNameChanged();
            }
        }

        public event EventHandler MarketNameChanged;

        private void InvokeMarketNameChanged()
        {
            EventHandler handler = MarketNameChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private OrderRejectionReason _rejectionReason;

        public OrderRejectionReason RejectionReason
        {
            get { return _rejectionReason; }
            set
            {
                if (value == _rejectionReason) return;

                _rejectionReason = value;
                RaisePropertyChanged(() => RejectionReason);
                InvokeRejectionReasonChanged();
            }
        }

        public event EventHandler RejectionReasonChanged;

        private void InvokeRejectionReasonChanged()
        {
            EventHandler handler = RejectionReasonChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private OpenedOrderViewModel _openedOrder;

        public OpenedOrderViewModel OpenedOrder
        {
            get { return _openedOrder; }
            set
            {
                // A replacement that Equals reports as equal to the current one is discarded, and
                // the existing instance and its subscribers stay.
                if (Equals(value, _openedOrder)) return;

                _openedOrder = value;
                RaisePropertyChanged(() => OpenedOrder);
                InvokeOpenedOrderChanged();
            }
        }

        public event EventHandler OpenedOrderChanged;

        private void InvokeOpenedOrderChanged()
        {
            EventHandler handler = OpenedOrderChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public OrderBookingResponseDto ToDto()
        {
            // A missing opened order becomes null in the record instead of being converted.
            var dto = new OrderBookingResponseDto(RequestId, MarketId, MarketName, RejectionReason, OpenedOrder != null ? OpenedOrder.ToDto() : null);
            return dto;
        }

        public bool Equals(OrderBookingResponseViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The opened order is compared with static Equals, so two responses without one still
            // compare equal.
            return RequestId.Equals(other.RequestId) && MarketId == other.MarketId && string.Equals(MarketName, other.MarketName) && RejectionReason == other.RejectionReason && Equals(OpenedOrder, other.OpenedOrder);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so derived and base instances never compare equal.
            if (obj.GetType() != GetType()) return false;
            return Equals((OrderBookingResponseViewModel)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = RequestId.GetHashCode();
                hashCode = (hashCode * 397) ^ MarketId;
                hashCode = (hashCode * 397) ^ (MarketName != null ? MarketName.GetHashCode() : 0);
                // The enum is mixed in by its underlying integer value.
                hashCode = (hashCode * 397) ^ (int) RejectionReason;
                // A missing opened order contributes zero, matching how Equals treats two null
                // orders as equal.
                hashCode = (hashCode * 397) ^ (OpenedOrder != null ? OpenedOrder.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
