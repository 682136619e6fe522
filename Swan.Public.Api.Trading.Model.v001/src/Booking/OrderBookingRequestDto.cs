using System;

using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// A booking request to open or close a position on a supplied market.
    /// </summary>
    public class OrderBookingRequestDto : IOrderBookingRequestDto, IEquatable<OrderBookingRequestDto>
    {
        /// <summary>
        /// Identifier for the market being booked on.
        /// </summary>
        public Int32 MarketId { get; private set; }

        /// <summary>
        /// Currency id.
        /// </summary>
        public Int32 CurrencyId { get; private set; }

        /// <summary>
        /// Quantity user wishes to trade in either positive or negative.
        /// </summary>
        public Decimal Quantity { get; private set; }

        /// <summary>
        /// User specified level to open the Limit order at, expressed as an absolute market price.
        /// </summary>
        public Decimal Level { get; private set; }

        /// <summary>
        /// Identifier of the parent trade that this order will be linked to. This can be a special value of 'OnMarketClosed' if the order should be
        /// cancelled if ever the market closes.
        /// </summary>
        public InstructionIdentifierDto LinkedTradeInstructionIdentifier { get; private set; }

        /// <summary>
        /// Contingent stop level distance in points, for cascading orders.
        /// </summary>
        public Decimal? ContingentStopDistance { get; private set; }

        /// <summary>
        /// Contingent limit level distance in points, for cascading orders.
        /// </summary>
        public Decimal? ContingentLimitDistance { get; private set; }

        /// <summary>
        /// Optional step distance distance in points, for trailing orders.
        /// </summary>
        public Decimal? TrailingStep { get; private set; }

        /// <summary>
        /// Indicates whether this order must be opened even if it would not significantly reduce total exposure.
        /// </summary>
        public Boolean ForceOpen { get; private set; }

        /// <summary>
        /// Indicates whether the booked order must be a guaranteed stop order.
        /// </summary>
        public Boolean IsGuaranteedStop { get; private set; }

        /// <summary>
        /// Indicates whether contingent orders (if requested) must be a guaranteed stop order.
        /// </summary>
        public Boolean ContingentIsGuaranteedStop { get; private set; }

        /// <summary>
        /// The price identifier that was returned in the warning level depth listener update that corresponds to the currently displayed level. While
        /// this won't stop a booking from going ahead if there has been a tick between the level being displayed to the user and the booking
        /// instruction being received, the presence of this field ensures that we are able to record what price the client was shown and allow us to
        /// refund them any difference should the opened trade go into a loss immediately due to a market closure.
        /// </summary>
        public Int64 PriceId { get; private set; }

        /// <summary>
        /// The bid price that was originally quoted to the client for the booking. This can be different to the actual price that is quoted on a
        /// 'flash crash' scenario. This price is for informational purposes only and is used if we need to perform post-analysis on a reported erroneous
        /// price to determine what the client was shown originally.
        /// </summary>
        public Decimal BookingBid { get; private set; }

        /// <summary>
        /// The offer price that was originally quoted to the client for the booking. This can be different to the actual price that is quoted on a
        /// 'flash crash' scenario. This price is for informational purposes only and is used if we need to perform post-analysis on a reported erroneous
        /// price to determine what the client was shown originally.
        /// </summary>
        public Decimal BookingOffer { get; private set; }

        /// <summary>
        /// Expiry if a Good-Til-Date order, null if not GTD.
        /// </summary>
        public DateTime? ExpiryDateTime { get; private set; }

        /// <summary>
        /// The default linked identifier is a fresh non-null object, while the nullable distances
        /// and expiry stay null to mean not set.
        /// </summary>
        internal OrderBookingRequestDto()
        {
            this.MarketId = 0;
            this.CurrencyId = 0;
            this.Quantity = 0;
            this.Level = 0;
            this.LinkedTradeInstructionIdentifier = new InstructionIdentifierDto();
            this.ContingentStopDistance = null;
            this.ContingentLimitDistance = null;
            this.TrailingStep = null;
            this.ForceOpen = false;
            this.IsGuaranteedStop = false;
            this.ContingentIsGuaranteedStop = false;
            this.PriceId = 0;
            this.BookingBid = 0;
            this.BookingOffer = 0;
            this.ExpiryDateTime = null;
        }

        /// <summary>
        /// The copy keeps the source's linked identifier reference rather than cloning it.
        /// </summary>
        internal OrderBookingRequestDto(IOrderBookingRequestDto dto) : this(dto.MarketId, dto.CurrencyId, dto.Quantity, dto.Level, dto.LinkedTradeInstructionIdentifier, dto.ContingentStopDistance, dto.ContingentLimitDistance, dto.TrailingStep, dto.ForceOpen, dto.IsGuaranteedStop, dto.ContingentIsGuaranteedStop, dto.PriceId, dto.BookingBid, dto.BookingOffer, dto.ExpiryDateTime)
        { }

        /// <summary>
        /// Constructor for a <see cref="Swan.OrderBookingRequestDto"/>.
        /// </summary>
        public OrderBookingRequestDto(Int32 marketId, Int32 currencyId, Decimal quantity, Decimal level, InstructionIdentifierDto linkedTradeInstructionIdentifier, Decimal? contingentStopDistance, Decimal? contingentLimitDistance, Decimal? trailingStep, Boolean forceOpen, Boolean isGuaranteedStop, Boolean contingentIsGuaranteedStop, Int64 priceId, Decimal bookingBid, Decimal bookingOffer, DateTime? expiryDateTime)
        {
            this.MarketId = marketId;
            this.CurrencyId = currencyId;
            this.Quantity = quantity;
            this.Level = level;
            this.LinkedTradeInstructionIdentifier = linkedTradeInstructionIdentifier;
            this.ContingentStopDistance = contingentStopDistance;
            this.ContingentLimitDistance = contingentLimitDistance;
            this.TrailingStep = trailingStep;
            this.ForceOpen = forceOpen;
            this.IsGuaranteedStop = isGuaranteedStop;
            this.ContingentIsGuaranteedStop = contingentIsGuaranteedStop;
            this.PriceId = priceId;
            this.BookingBid = bookingBid;
            this.BookingOffer = bookingOffer;
            this.ExpiryDateTime = expiryDateTime;
        }

        /// <summary>
        /// Every field is overwritten, so null distances or expiry in the source clear any values
        /// set here.
        /// </summary>
        internal virtual void Update(OrderBookingRequestDto update)
        {
            this.MarketId = update.MarketId;
            this.CurrencyId = update.CurrencyId;
            this.Quantity = update.Quantity;
            this.Level = update.Level;
            this.LinkedTradeInstructionIdentifier = update.LinkedTradeInstructionIdentifier;
            this.ContingentStopDistance = update.ContingentStopDistance;
            this.ContingentLimitDistance = update.ContingentLimitDistance;
            this.TrailingStep = update.TrailingStep;
            this.ForceOpen = update.ForceOpen;
            this.IsGuaranteedStop = update.IsGuaranteedStop;
            this.ContingentIsGuaranteedStop = update.ContingentIsGuaranteedStop;
            this.PriceId = update.PriceId;
            this.BookingBid = update.BookingBid;
            this.BookingOffer = update.BookingOffer;
            this.ExpiryDateTime = update.ExpiryDateTime;
        }

        /// <summary>
        /// Equals method for a <see cref="Swan.OrderBookingRequestDto"/> ignoring child objects.
        /// </summary>
        public Boolean EqualsExcludingChildren(OrderBookingRequestDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.MarketId == other.MarketId &&
                   this.CurrencyId == other.CurrencyId &&
                   this.Quantity == other.Quantity &&
                   this.Level == other.Level &&
                   Equals(this.LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier) &&
                   this.ContingentStopDistance == other.ContingentStopDistance &&
                   this.ContingentLimitDistance == other.ContingentLimitDistance &&
                   this.TrailingStep == other.TrailingStep &&
                   this.ForceOpen == other.ForceOpen &&
                   this.IsGuaranteedStop == other.IsGuaranteedStop &&
                   this.ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop &&
                   this.PriceId == other.PriceId &&
                   this.BookingBid == other.BookingBid &&
                   this.BookingOffer == other.BookingOffer &&
                   this.ExpiryDateTime == other.ExpiryDateTime;
        }

        /// <summary>
        /// Equals method for a <see cref="Swan.OrderBookingRequestDto"/>.
        /// </summary>
        public Boolean Equals(OrderBookingRequestDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Nullable distances compare with lifted equality: null equals only null, so an unset
            // trailing step differs from a step of zero.
            return this.MarketId == other.MarketId &&
                   this.CurrencyId == other.CurrencyId &&
                   this.Quantity == other.Quantity &&
                   this.Level == other.Level &&
                   Equals(this.LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier) &&
                   this.ContingentStopDistance == other.ContingentStopDistance &&
                   this.ContingentLimitDistance == other.ContingentLimitDistance &&
                   this.TrailingStep == other.TrailingStep &&
                   this.ForceOpen == other.ForceOpen &&
                   this.IsGuaranteedStop == other.IsGuaranteedStop &&
                   this.ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop &&
                   this.PriceId == other.PriceId &&
                   this.BookingBid == other.BookingBid &&
                   this.BookingOffer == other.BookingOffer &&
                   this.ExpiryDateTime == other.ExpiryDateTime;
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
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            return this.Equals((OrderBookingRequestDto)obj);
        }

        /// <inheritdoc />
        public override Int32 GetHashCode()
        {
            // Unchecked lets the multiply by 397 wrap on overflow instead of throwing.
            unchecked
            {
                // MarketId seeds the hash directly; each later field is mixed in by multiplying by
                // 397 and xoring, so field order changes the result.
                Int32 hashCode = this.MarketId;
                hashCode = (hashCode * 397) ^ this.CurrencyId;
                hashCode = (hashCode * 397) ^ this.Quantity.GetHashCode();
                hashCode = (hashCode * 397) ^ this.Level.GetHashCode();
                hashCode = (hashCode * 397) ^ (this.LinkedTradeInstructionIdentifier != null ? this.LinkedTradeInstructionIdentifier.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.ContingentStopDistance.GetHashCode();
                hashCode = (hashCode * 397) ^ this.ContingentLimitDistance.GetHashCode();
                hashCode = (hashCode * 397) ^ this.TrailingStep.GetHashCode();
                hashCode = (hashCode * 397) ^ this.ForceOpen.GetHashCode();
                hashCode = (hashCode * 397) ^ this.IsGuaranteedStop.GetHashCode();
                hashCode = (hashCode * 397) ^ this.ContingentIsGuaranteedStop.GetHashCode();
                // PriceId is a 64-bit value, so its own hash folds it into 32 bits before mixing.
                hashCode = (hashCode * 397) ^ this.PriceId.GetHashCode();
                hashCode = (hashCode * 397) ^ this.BookingBid.GetHashCode();
                hashCode = (hashCode * 397) ^ this.BookingOffer.GetHashCode();
                hashCode = (hashCode * 397) ^ this.ExpiryDateTime.GetHashCode();
                return hashCode;
            }
        }
    }
}
