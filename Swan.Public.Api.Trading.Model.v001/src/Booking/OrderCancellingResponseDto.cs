/*
 * Carries the outcome of an order cancellation: request and market identifiers, a rejection reason
 * and a nested cancelled order. Internal code creates it empty, copies it from the interface or
 * builds it from values, then refreshes it with Update. EqualsExcludingChildren compares only the
 * scalars, while Equals and GetHashCode also include the nested order.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    public class OrderCancellingResponseDto : IOrderCancellingResponseDto, IEquatable<OrderCancellingResponseDto>
    {
        public Guid RequestId { get; private set; }
        public int MarketId { get; private set; }
        public string MarketName { get; private set; }
        public OrderRejectionReason RejectionReason { get; private set; }
        public CancelledOrderDto CancelledOrder { get; private set; }

        /// <summary>
        /// Starts with an empty child rather than null so that Update has a CancelledOrder on which
        /// to call Update.
        /// </summary>
        internal OrderCancellingResponseDto()
        {
            RequestId = default(Guid);
            MarketId = 0;
            MarketName = null;
            RejectionReason = OrderRejectionReason.None;
            CancelledOrder = new CancelledOrderDto();
        }

        internal OrderCancellingResponseDto(IOrderCancellingResponseDto dto)
            : this(dto.RequestId, dto.MarketId, dto.MarketName, dto.RejectionReason, dto.CancelledOrder)
        {
        }

        public OrderCancellingResponseDto(Guid requestId, int marketId, string marketName, OrderRejectionReason rejectionReason, CancelledOrderDto cancelledOrder)
        {
            RequestId = requestId;
            MarketId = marketId;
            MarketName = marketName;
            RejectionReason = rejectionReason;
            CancelledOrder = cancelledOrder;
        }

        /// <summary>
        /// The nested order is updated in place, not replaced, so references to CancelledOrder held
        /// elsewhere see the new values; both it and update must be non-null.
        /// </summary>
        internal virtual void Update(OrderCancellingResponseDto update)
        {
            RequestId = update.RequestId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            RejectionReason = update.RejectionReason;
            CancelledOrder.Update(update.CancelledOrder);
        }

        public bool EqualsExcludingChildren(OrderCancellingResponseDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return RequestId == other.RequestId
                && MarketId == other.MarketId
                && string.Equals(MarketName, other.MarketName)
                && RejectionReason == other.RejectionReason;
        }

        public bool Equals(OrderCancellingResponseDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // string.Equals and the static object.Equals treat two nulls as equal, so a null on
            // both sides still matches.
            return RequestId == other.RequestId
                && MarketId == other.MarketId
                && string.Equals(MarketName, other.MarketName)
                && RejectionReason == other.RejectionReason
                && Equals(CancelledOrder, other.CancelledOrder);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match keeps a derived instance from equaling a base one, which keeps
            // equality symmetric.
            if (obj.GetType() != GetType()) return false;
            return Equals((OrderCancellingResponseDto)obj);
        }

        public override int GetHashCode()
        {
            // Folds each field in as hash * 397 ^ field, wrapping on overflow when unchecked.
            // Update changes hashed fields, so an instance must not be updated while it is used as
            // a hash key.
            int hashCode = RequestId.GetHashCode();
            hashCode = hashCode * 397 ^ MarketId;
            hashCode = hashCode * 397 ^ (MarketName != null ? MarketName.GetHashCode() : 0);
            hashCode = hashCode * 397 ^ (int)RejectionReason;
            hashCode = hashCode * 397 ^ (CancelledOrder != null ? CancelledOrder.GetHashCode() : 0);
            return hashCode;
        }
    }
}
