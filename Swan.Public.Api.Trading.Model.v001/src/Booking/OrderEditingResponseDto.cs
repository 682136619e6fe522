/*
 * Carries the outcome of an order edit request: request and market identifiers, a rejection reason
 * and the edited order nested inside. It is created empty, copied from IOrderEditingResponseDto or
 * built from explicit values, and internal code refreshes it with Update. Equality has a shallow
 * form that skips EditedOrder and a full form, matched by GetHashCode, that includes it.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    public class OrderEditingResponseDto : IOrderEditingResponseDto, IEquatable<OrderEditingResponseDto>
    {
        public Guid RequestId { get; private set; }
        public int MarketId { get; private set; }
        public string MarketName { get; private set; }
        public OrderRejectionReason RejectionReason { get; private set; }
        public EditedOrderDto EditedOrder { get; private set; }

        /// <summary>
        /// EditedOrder starts as a new empty object so that Update has a child to update into.
        /// </summary>
        internal OrderEditingResponseDto()
        {
            RequestId = default(Guid);
            MarketId = 0;
            MarketName = null;
            RejectionReason = OrderRejectionReason.None;
            EditedOrder = new EditedOrderDto();
        }

        /// <summary>
        /// Forwards each interface property to the public constructor; the nested order is stored
        /// as returned, not cloned.
        /// </summary>
        internal OrderEditingResponseDto(IOrderEditingResponseDto dto)
            : this(dto.RequestId, dto.MarketId, dto.MarketName, dto.RejectionReason, dto.EditedOrder)
        {
        }

        public OrderEditingResponseDto(Guid requestId, int marketId, string marketName, OrderRejectionReason rejectionReason, EditedOrderDto editedOrder)
        {
            RequestId = requestId;
            MarketId = marketId;
            MarketName = marketName;
            RejectionReason = rejectionReason;
            EditedOrder = editedOrder;
        }

        /// <summary>
        /// Copies the scalars but hands the nested order to EditedOrder.Update, which keeps the
        /// same child instance. If EditedOrder is null here, the call throws
        /// NullReferenceException.
        /// </summary>
        internal virtual void Update(OrderEditingResponseDto update)
        {
            RequestId = update.RequestId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            RejectionReason = update.RejectionReason;
            EditedOrder.Update(update.EditedOrder);
        }

        public bool EqualsExcludingChildren(OrderEditingResponseDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Returns true for two responses that differ only in their edited order.
            return RequestId == other.RequestId
                && MarketId == other.MarketId
                && string.Equals(MarketName, other.MarketName)
                && RejectionReason == other.RejectionReason;
        }

        public bool Equals(OrderEditingResponseDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return RequestId == other.RequestId
                && MarketId == other.MarketId
                && string.Equals(MarketName, other.MarketName)
                && RejectionReason == other.RejectionReason
                && Equals(EditedOrder, other.EditedOrder);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Compares runtime types, so a subclass instance never equals a plain
            // OrderEditingResponseDto.
            if (obj.GetType() != GetType()) return false;
            return Equals((OrderEditingResponseDto)obj);
        }

        public override int GetHashCode()
        {
            // Starts from the Guid hash and mixes each later field in with * 397 ^; a null name or
            // child contributes 0.
            int hashCode = RequestId.GetHashCode();
            hashCode = hashCode * 397 ^ MarketId;
            hashCode = hashCode * 397 ^ (MarketName != null ? MarketName.GetHashCode() : 0);
            hashCode = hashCode * 397 ^ (int)RejectionReason;
            hashCode = hashCode * 397 ^ (EditedOrder != null ? EditedOrder.GetHashCode() : 0);
            return hashCode;
        }
    }
}
