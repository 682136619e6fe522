using System;
using System.Collections.Generic;

using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Response going back to a client when they book a market order.
    /// </summary>
    public class MarketOrderBookingResponseDto : IMarketOrderBookingResponseDto, IEquatable<MarketOrderBookingResponseDto>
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
        public MarketOrderRejectionReason RejectionReason { get; private set; }

        /// <summary>
        /// The newly opened trade if one was created, the trade contains any Step/Stop orders if they were present in the request.
        /// </summary>
        public OpenedTradeDto OpenedTrade { get; private set; }

        /// <summary>
        /// Any trailing Step/Stop orders that were created.
        /// </summary>
        public IList<OpenedOrderDto> OpenedOrders { get; private set; }

        /// <summary>
        /// Any closed trades that were closed as a result of opening this position.
        /// </summary>
        public IList<ClosedTradeDto> ClosedTrades { get; private set; }

        /// <summary>
        /// The parameterless constructor gives every child a fresh empty object or list, so Update
        /// and Equals can reach into them without null checks on a default-built response.
        /// </summary>
        internal MarketOrderBookingResponseDto()
        {
            this.RequestId = default(Guid);
            this.MarketId = 0;
            this.MarketName = null;
            this.RejectionReason = MarketOrderRejectionReason.None;
            this.OpenedTrade = new OpenedTradeDto();
            this.OpenedOrders = new List<OpenedOrderDto>();
            this.ClosedTrades = new List<ClosedTradeDto>();
        }

        /// <summary>
        /// Copying from the interface keeps the source's child references, so the copy is shallow
        /// and shares the opened trade and lists with the source.
        /// </summary>
        internal MarketOrderBookingResponseDto(IMarketOrderBookingResponseDto dto) : this(dto.RequestId, dto.MarketId, dto.MarketName, dto.RejectionReason, dto.OpenedTrade, dto.OpenedOrders, dto.ClosedTrades)
        { }

        /// <summary>
        /// Constructor for a <see cref="Swan.MarketOrderBookingResponseDto"/>.
        /// </summary>
        public MarketOrderBookingResponseDto(Guid requestId, Int32 marketId, String marketName, MarketOrderRejectionReason rejectionReason, OpenedTradeDto openedTrade, IList<OpenedOrderDto> openedOrders, IList<ClosedTradeDto> closedTrades)
        {
            this.RequestId = requestId;
            this.MarketId = marketId;
            this.MarketName = marketName;
            this.RejectionReason = rejectionReason;
            this.OpenedTrade = openedTrade;
            this.OpenedOrders = openedOrders;
            this.ClosedTrades = closedTrades;
        }

        /// <summary>
        /// Update copies the lists by reference, so after it this instance and the source share the
        /// same OpenedOrders and ClosedTrades lists and a change to one shows in the other.
        /// </summary>
        internal virtual void Update(MarketOrderBookingResponseDto update)
        {
            this.RequestId = update.RequestId;
            this.MarketId = update.MarketId;
            this.MarketName = update.MarketName;
            this.RejectionReason = update.RejectionReason;
            // OpenedTrade is updated in place rather than replaced, so anyone holding the old
            // OpenedTrade reference sees the new values; this throws if OpenedTrade is null, as it
            // can be after the public constructor.
            this.OpenedTrade.Update(update.OpenedTrade);
            this.OpenedOrders = update.OpenedOrders;
            this.ClosedTrades = update.ClosedTrades;
        }

        /// <summary>
        /// Equals method for a <see cref="Swan.MarketOrderBookingResponseDto"/> ignoring child objects.
        /// </summary>
        public Boolean EqualsExcludingChildren(MarketOrderBookingResponseDto other)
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
        /// Equals method for a <see cref="Swan.MarketOrderBookingResponseDto"/>.
        /// </summary>
        public Boolean Equals(MarketOrderBookingResponseDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Full equality compares the lists item by item through ListEquals, while
            // EqualsExcludingChildren stops at the four scalar fields.
            return this.RequestId == other.RequestId &&
                   this.MarketId == other.MarketId &&
                   String.Equals(this.MarketName, other.MarketName) &&
                   this.RejectionReason == other.RejectionReason &&
                   Equals(this.OpenedTrade, other.OpenedTrade) &&
                   this.OpenedOrders.ListEquals(other.OpenedOrders) &&
                   this.ClosedTrades.ListEquals(other.ClosedTrades);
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
            return this.Equals((MarketOrderBookingResponseDto)obj);
        }

        /// <inheritdoc />
        public override Int32 GetHashCode()
        {
            // Unchecked lets the multiply by 397 wrap on overflow instead of throwing, which is
            // expected for hash mixing.
            unchecked
            {
                Int32 hashCode = this.RequestId.GetHashCode();
                hashCode = (hashCode * 397) ^ this.MarketId;
                hashCode = (hashCode * 397) ^ (this.MarketName != null ? this.MarketName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Int32)this.RejectionReason;
                hashCode = (hashCode * 397) ^ (this.OpenedTrade != null ? this.OpenedTrade.GetHashCode() : 0);
                // Uses only the lists' item counts, which lists equal under Equals share.
                hashCode = (hashCode * 397) ^ (this.OpenedOrders != null ? this.OpenedOrders.Count : 0);
                hashCode = (hashCode * 397) ^ (this.ClosedTrades != null ? this.ClosedTrades.Count : 0);
                return hashCode;
            }
        }
    }
}
