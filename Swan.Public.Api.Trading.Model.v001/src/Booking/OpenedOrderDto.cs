/*
 * Holds the state of one booked order as 17 read-only values, set once by a constructor or
 * overwritten together by the internal Update. Equality is by value over every member, and
 * GetHashCode mixes the same members, so equal orders hash alike in sets and dictionary keys.
 * OrderBookingResponseDto keeps one instance, creates it with the parameterless constructor and
 * refreshes it through Update. MarketOrderBookingResponseDto keeps a list of these and compares it
 * with ListEquals, which relies on the equality defined here.
 */
using System;

using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// An order represents the parameters required to open an order on the platform.
    /// </summary>
    public class OpenedOrderDto : IOpenedOrderDto, IEquatable<OpenedOrderDto>
    {
        /// <summary>
        /// Instruction identifier.
        /// </summary>
        public InstructionIdentifierDto InstructionIdentifier { get; private set; }

        /// <summary>
        /// The order type.
        /// </summary>
        public OrderType OrderType { get; private set; }

        /// <summary>
        /// The quantity.
        /// </summary>
        public Decimal Quantity { get; private set; }

        /// <summary>
        /// The trigger price.
        /// </summary>
        public Decimal TriggerPrice { get; private set; }

        /// <summary>
        /// The current status of the order.
        /// </summary>
        public OrderStatus Status { get; private set; }

        /// <summary>
        /// The linked trade instruction identifier.
        /// </summary>
        public InstructionIdentifierDto LinkedTradeInstructionIdentifier { get; private set; }

        /// <summary>
        /// Currency id.
        /// </summary>
        public Int32 CurrencyId { get; private set; }

        /// <summary>
        /// The level of the order, this is the original order level.
        /// </summary>
        public Decimal Level { get; private set; }

        /// <summary>
        /// The price of a contingent stop order.
        /// </summary>
        public Decimal? ContingentStopDistance { get; private set; }

        /// <summary>
        /// The price of a contingent limit order.
        /// </summary>
        public Decimal? ContingentLimitDistance { get; private set; }

        /// <summary>
        /// The step distance of a trailing stop order.
        /// </summary>
        public Decimal? TrailingStep { get; private set; }

        /// <summary>
        /// The triggering time if the order is pending.
        /// </summary>
        public DateTime? TriggeringTime { get; private set; }

        /// <summary>
        /// Indicates whether the order is guaranteed or not.
        /// </summary>
        public Boolean IsGuaranteed { get; private set; }

        /// <summary>
        /// Indicates whether the contingent stop order would be guaranteed or not.
        /// </summary>
        public Boolean ContingentIsGuaranteedStop { get; private set; }

        /// <summary>
        /// Order reference.
        /// </summary>
        public String Reference { get; private set; }

        /// <summary>
        /// Expiry if a Good-Til-Date order, null if not GTD.
        /// </summary>
        public DateTime? ExpiryDateTime { get; private set; }

        /// <summary>
        /// The distance that the order is currently at from the prevailing market price.
        /// </summary>
        public Decimal Distance { get; private set; }

        /// <summary>
        /// Gives a placeholder order whose two identifiers are never null, so an owner such as
        /// OrderBookingResponseDto can call Update on it right after creating it, before any real
        /// data arrives.
        /// </summary>
        internal OpenedOrderDto()
        {
            this.InstructionIdentifier = new InstructionIdentifierDto();
            // The order type defaults to Stop, not the enum's zero value, so a placeholder and an
            // order explicitly booked as a Stop with zero values compare equal.
            this.OrderType = OrderType.Stop;
            this.Quantity = 0;
            this.TriggerPrice = 0;
            // The status likewise starts as Active, so a fresh placeholder already reads as an
            // active order until Update overwrites it.
            this.Status = OrderStatus.Active;
            // Both identifiers are separate new instances rather than one shared object, and
            // Equals still treats them as equal when their values match.
            this.LinkedTradeInstructionIdentifier = new InstructionIdentifierDto();
            this.CurrencyId = 0;
            this.Level = 0;
            // Null here means the optional distance or time was not supplied, which differs from
            // zero under the lifted == used in Equals.
            this.ContingentStopDistance = null;
            this.ContingentLimitDistance = null;
            this.TrailingStep = null;
            this.TriggeringTime = null;
            this.IsGuaranteed = false;
            this.ContingentIsGuaranteedStop = false;
            // Reference stays null rather than empty, and String.Equals treats a null reference
            // and an empty string as different.
            this.Reference = null;
            this.ExpiryDateTime = null;
            this.Distance = 0;
        }

        /// <summary>
        /// Copies any IOpenedOrderDto into this concrete type by reading each interface member and
        /// chaining to the public constructor; a null dto throws NullReferenceException on the
        /// first member read.
        /// </summary>
        internal OpenedOrderDto(IOpenedOrderDto dto) : this(dto.InstructionIdentifier, dto.OrderType, dto.Quantity, dto.TriggerPrice, dto.Status, dto.LinkedTradeInstructionIdentifier, dto.CurrencyId, dto.Level, dto.ContingentStopDistance, dto.ContingentLimitDistance, dto.TrailingStep, dto.TriggeringTime, dto.IsGuaranteed, dto.ContingentIsGuaranteedStop, dto.Reference, dto.ExpiryDateTime, dto.Distance)
        { }

        /// <summary>
        /// Constructor for a <see cref="Swan.OpenedOrderDto"/>.
        /// </summary>
        public OpenedOrderDto(InstructionIdentifierDto instructionIdentifier, OrderType orderType, Decimal quantity, Decimal triggerPrice, OrderStatus status, InstructionIdentifierDto linkedTradeInstructionIdentifier, Int32 currencyId, Decimal level, Decimal? contingentStopDistance, Decimal? contingentLimitDistance, Decimal? trailingStep, DateTime? triggeringTime, Boolean isGuaranteed, Boolean contingentIsGuaranteedStop, String reference, DateTime? expiryDateTime, Decimal distance)
        {
            // Takes every argument as given, with no range or null checks, so negative quantities,
            // null identifiers and past expiries are all stored unchanged.
            this.InstructionIdentifier = instructionIdentifier;
            this.OrderType = orderType;
            this.Quantity = quantity;
            this.TriggerPrice = triggerPrice;
            this.Status = status;
            this.LinkedTradeInstructionIdentifier = linkedTradeInstructionIdentifier;
            this.CurrencyId = currencyId;
            this.Level = level;
            this.ContingentStopDistance = contingentStopDistance;
            this.ContingentLimitDistance = contingentLimitDistance;
            this.TrailingStep = trailingStep;
            this.TriggeringTime = triggeringTime;
            this.IsGuaranteed = isGuaranteed;
            this.ContingentIsGuaranteedStop = contingentIsGuaranteedStop;
            this.Reference = reference;
            this.ExpiryDateTime = expiryDateTime;
            this.Distance = distance;
        }

        /// <summary>
        /// Overwrites all 17 members from update in place, keeping this object's identity;
        /// OrderBookingResponseDto.Update relies on this to refresh its held order. A null update
        /// throws NullReferenceException on the first read, before any member changes.
        /// </summary>
        internal virtual void Update(OpenedOrderDto update)
        {
            this.InstructionIdentifier = update.InstructionIdentifier;
            this.OrderType = update.OrderType;
            this.Quantity = update.Quantity;
            this.TriggerPrice = update.TriggerPrice;
            this.Status = update.Status;
            // The linked identifier is assigned, not merged, so afterwards this order and update
            // refer to the same identifier object.
            this.LinkedTradeInstructionIdentifier = update.LinkedTradeInstructionIdentifier;
            this.CurrencyId = update.CurrencyId;
            this.Level = update.Level;
            this.ContingentStopDistance = update.ContingentStopDistance;
            this.ContingentLimitDistance = update.ContingentLimitDistance;
            this.TrailingStep = update.TrailingStep;
            this.TriggeringTime = update.TriggeringTime;
            this.IsGuaranteed = update.IsGuaranteed;
            this.ContingentIsGuaranteedStop = update.ContingentIsGuaranteedStop;
            this.Reference = update.Reference;
            this.ExpiryDateTime = update.ExpiryDateTime;
            this.Distance = update.Distance;
        }

        /// <summary>
        /// Equals method for a <see cref="Swan.OpenedOrderDto"/> ignoring child objects.
        /// </summary>
        public Boolean EqualsExcludingChildren(OpenedOrderDto other)
        {
            // Null is never equal, even to a placeholder, and returning here prevents
            // dereferencing other below.
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            // Same instance short-circuits to true without comparing the 17 members.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares the same members as Equals, including both identifiers by their own Equals.
            // Nullable members use lifted ==, so null matches only null and 1.5 never matches
            // null.
            return Equals(this.InstructionIdentifier, other.InstructionIdentifier) &&
                   this.OrderType == other.OrderType &&
                   this.Quantity == other.Quantity &&
                   this.TriggerPrice == other.TriggerPrice &&
                   this.Status == other.Status &&
                   Equals(this.LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier) &&
                   this.CurrencyId == other.CurrencyId &&
                   this.Level == other.Level &&
                   this.ContingentStopDistance == other.ContingentStopDistance &&
                   this.ContingentLimitDistance == other.ContingentLimitDistance &&
                   this.TrailingStep == other.TrailingStep &&
                   this.TriggeringTime == other.TriggeringTime &&
                   this.IsGuaranteed == other.IsGuaranteed &&
                   this.ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop &&
                   String.Equals(this.Reference, other.Reference) &&
                   this.ExpiryDateTime == other.ExpiryDateTime &&
                   this.Distance == other.Distance;
        }

        /// <summary>
        /// Equals method for a <see cref="Swan.OpenedOrderDto"/>.
        /// </summary>
        public Boolean Equals(OpenedOrderDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Decimal == compares numeric value, so a quantity of 1.0 equals 1.00 here, and
            // GetHashCode keeps that pairing consistent.
            return Equals(this.InstructionIdentifier, other.InstructionIdentifier) &&
                   this.OrderType == other.OrderType &&
                   this.Quantity == other.Quantity &&
                   this.TriggerPrice == other.TriggerPrice &&
                   this.Status == other.Status &&
                   Equals(this.LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier) &&
                   this.CurrencyId == other.CurrencyId &&
                   this.Level == other.Level &&
                   this.ContingentStopDistance == other.ContingentStopDistance &&
                   this.ContingentLimitDistance == other.ContingentLimitDistance &&
                   this.TrailingStep == other.TrailingStep &&
                   this.TriggeringTime == other.TriggeringTime &&
                   this.IsGuaranteed == other.IsGuaranteed &&
                   this.ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop &&
                   String.Equals(this.Reference, other.Reference) &&
                   this.ExpiryDateTime == other.ExpiryDateTime &&
                   this.Distance == other.Distance;
        }

        /// <inheritdoc />
        public override Boolean Equals(Object obj)
        {
            // Guards the cast below; a null argument is simply unequal.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact runtime type, so an instance of a derived class never equals a
            // plain OpenedOrderDto through this overload, even with identical members.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }
            // The cast is safe because the type check above passed, and it routes to the typed
            // Equals so both overloads agree.
            return this.Equals((OpenedOrderDto)obj);
        }

        /// <inheritdoc />
        public override Int32 GetHashCode()
        {
            // Multiplying by 397 across 17 steps overflows Int32; unchecked makes it wrap instead
            // of throwing OverflowException when the project enables overflow checking.
            unchecked
            {
                // A null identifier contributes 0, matching Equals, where two null identifiers
                // compare equal.
                Int32 hashCode = (this.InstructionIdentifier != null ? this.InstructionIdentifier.GetHashCode() : 0);
                // Each step is h = h * 397 XOR next; for example, h = 2 and a next value of 5 give
                // 794 XOR 5 = 799. Enums are mixed in by their integer values.
                hashCode = (hashCode * 397) ^ (Int32)this.OrderType;
                // Decimal hashes depend on numeric value, so 1.0 and 1.00, which are equal in
                // Equals, produce the same hash.
                hashCode = (hashCode * 397) ^ this.Quantity.GetHashCode();
                hashCode = (hashCode * 397) ^ this.TriggerPrice.GetHashCode();
                hashCode = (hashCode * 397) ^ (Int32)this.Status;
                hashCode = (hashCode * 397) ^ (this.LinkedTradeInstructionIdentifier != null ? this.LinkedTradeInstructionIdentifier.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.CurrencyId;
                hashCode = (hashCode * 397) ^ this.Level.GetHashCode();
                // A Nullable with no value hashes to 0, so null and an explicit zero distance hash
                // alike, though Equals still tells them apart.
                hashCode = (hashCode * 397) ^ this.ContingentStopDistance.GetHashCode();
                hashCode = (hashCode * 397) ^ this.ContingentLimitDistance.GetHashCode();
                hashCode = (hashCode * 397) ^ this.TrailingStep.GetHashCode();
                hashCode = (hashCode * 397) ^ this.TriggeringTime.GetHashCode();
                hashCode = (hashCode * 397) ^ this.IsGuaranteed.GetHashCode();
                hashCode = (hashCode * 397) ^ this.ContingentIsGuaranteedStop.GetHashCode();
                // Uses String.GetHashCode, which follows the same ordinal comparison as
                // String.Equals in Equals.
                hashCode = (hashCode * 397) ^ (this.Reference != null ? this.Reference.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.ExpiryDateTime.GetHashCode();
                hashCode = (hashCode * 397) ^ this.Distance.GetHashCode();
                // The result can be negative after wrapping, and callers must not treat it as an
                // identifier because unequal orders may collide.
                return hashCode;
            }
        }
    }
}
