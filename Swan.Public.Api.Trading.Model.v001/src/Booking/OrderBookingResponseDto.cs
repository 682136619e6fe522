using System;

using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Response going back to a client when they book a market order.
    /// </summary>
    public class OrderBookingResponseDto : IOrderBookingResponseDto, IEquatable<OrderBookingResponseDto>
    {
        /// <summary>
        /// Request identifier originally provided by client in bid to make unique. If a request is not authenticated then this value is can be set to ZERO.
        /// </summary>
        public Guid RequestId { get; private set; }

        /// <summary>
        /// Market identifier that was booked on. This may be different to what was originally requested on if the Trade was opened on a substitute market.
        /// </summary>
        public Int32 MarketId { get; private set; }

        /// <summary>
        /// Name of the market that was booked on, This may be different to what was originally requested on if the Trade was opened on a substitute market.
        /// </summary>
        public String MarketName { get; private set; }

        /// <summary>
        /// If a reason for the request being rejected.
        /// </summary>
        public OrderRejectionReason RejectionReason { get; private set; }

        /// <summary>
        /// The newly opened order.
        /// </summary>
        public OpenedOrderDto OpenedOrder { get; private set; }

        /// <summary>
        /// The default OpenedOrder is a fresh object so Update can call into it without a null
        /// check.
        /// </summary>
        internal OrderBookingResponseDto()
        {
            this.RequestId = default(Guid);
            this.MarketId = 0;
            this.MarketName = null;
            this.RejectionReason = OrderRejectionReason.None;
            this.OpenedOrder = new OpenedOrderDto();
        }

        /// <summary>
        /// The copy keeps the source's OpenedOrder reference, so both share one order object.
        /// </summary>
        internal OrderBookingResponseDto(IOrderBookingResponseDto dto) : this(dto.RequestId, dto.MarketId, dto.MarketName, dto.RejectionReason, dto.OpenedOrder)
        { }

        /// <summary>
        /// Constructor for a <see cref="Swan.OrderBookingResponseDto"/>.
        /// </summary>
        public OrderBookingResponseDto(Guid requestId, Int32 marketId, String marketName, OrderRejectionReason rejectionReason, OpenedOrderDto openedOrder)
        {
            this.RequestId = requestId;
            this.MarketId = marketId;
            this.MarketName = marketName;
            this.RejectionReason = rejectionReason;
            this.OpenedOrder = openedOrder;
        }

        internal virtual void Update(OrderBookingResponseDto update)
        {
            this.RequestId = update.RequestId;
            this.MarketId = update.MarketId;
            this.MarketName = update.MarketName;
            this.RejectionReason = update.RejectionReason;
            // OpenedOrder is updated in place rather than replaced, so holders of the old
            // reference see the new values; this throws if OpenedOrder is null, as it can be after
            // the public constructor.
            this.OpenedOrder.Update(update.OpenedOrder);
        }

        /// <summary>
        /// Equals method for a <see cref="Swan.OrderBookingResponseDto"/> ignoring child objects.
        /// </summary>
        public Boolean EqualsExcludingChildren(OrderBookingResponseDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.RequestId == other.RequestId &&
                   this.MarketId == other.MarketId &&
                   String.Equals(this.MarketName, other.MarketName) &&
                   this.RejectionReason == other.RejectionReason;
        }

        /// <summary>
        /// Equals method for a <see cref="Swan.OrderBookingResponseDto"/>.
        /// </summary>
        public Boolean Equals(OrderBookingResponseDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Full equality also compares OpenedOrder field by field through its own Equals; two
            // null orders count as equal.
            return this.RequestId == other.RequestId &&
                   this.MarketId == other.MarketId &&
                   String.Equals(this.MarketName, other.MarketName) &&
                   this.RejectionReason == other.RejectionReason &&
                   Equals(this.OpenedOrder, other.OpenedOrder);
        }

        /// <inheritdoc />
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
            // even with identical fields.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((OrderBookingResponseDto)obj);
        }

        /// <inheritdoc />
        public override Int32 GetHashCode()
        {
            unchecked
            {
                Int32 hashCode = this.RequestId.GetHashCode();
                hashCode = (hashCode * 397) ^ this.MarketId;
                hashCode = (hashCode * 397) ^ (this.MarketName != null ? this.MarketName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Int32)this.RejectionReason;
                // A null OpenedOrder hashes as zero, consistent with Equals treating two nulls as
                // equal.
                hashCode = (hashCode * 397) ^ (this.OpenedOrder != null ? this.OpenedOrder.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
