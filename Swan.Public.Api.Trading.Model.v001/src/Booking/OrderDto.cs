/*
 * Describes one order: its identifier, accounts and market, type, size and trigger price, status,
 * a linked trade identifier, and optional contingent stop, limit, trailing step, guarantee,
 * reference and expiry values. Internal code creates an empty instance, copies one from IOrderDto
 * or builds one from all twenty values, then overwrites it wholesale with Update. Equality is by
 * value over every property, with the two identifier objects compared through their own Equals.
 * GetHashCode mixes the same properties, so equal orders hash alike.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Setters are private, so after construction only the internal Update changes an order.
    /// </summary>
    public class OrderDto : IOrderDto, IEquatable<OrderDto>
    {
        public InstructionIdentifierDto InstructionIdentifier { get; private set; }
        public int AccountId { get; private set; }
        public int TradingAccountId { get; private set; }
        public int MarketId { get; private set; }
        public string MarketName { get; private set; }
        public OrderType OrderType { get; private set; }
        public decimal Quantity { get; private set; }
        public decimal TriggerPrice { get; private set; }
        public OrderStatus Status { get; private set; }
        public InstructionIdentifierDto LinkedTradeInstructionIdentifier { get; private set; }
        public int CurrencyId { get; private set; }
        public decimal Level { get; private set; }
        /// <summary>
        /// Optional values are nullable, and null stays distinct from 0m: == on a nullable decimal
        /// is true when both sides are null and false when only one is.
        /// </summary>
        public decimal? ContingentStopDistance { get; private set; }
        public decimal? ContingentLimitDistance { get; private set; }
        public decimal? TrailingStep { get; private set; }
        public DateTime? TriggeringTime { get; private set; }
        public bool IsGuaranteed { get; private set; }
        public bool ContingentIsGuaranteedStop { get; private set; }
        public string Reference { get; private set; }
        public DateTime? ExpiryDateTime { get; private set; }

        /// <summary>
        /// Defaults are explicit: OrderType.Stop and OrderStatus.Active. Both identifiers are new
        /// empty objects rather than null, and every optional value stays null.
        /// </summary>
        internal OrderDto()
        {
            InstructionIdentifier = new InstructionIdentifierDto();
            AccountId = 0;
            TradingAccountId = 0;
            MarketId = 0;
            MarketName = null;
            OrderType = OrderType.Stop;
            Quantity = 0m;
            TriggerPrice = 0m;
            Status = OrderStatus.Active;
            LinkedTradeInstructionIdentifier = new InstructionIdentifierDto();
            CurrencyId = 0;
            Level = 0m;
            ContingentStopDistance = null;
            ContingentLimitDistance = null;
            TrailingStep = null;
            TriggeringTime = null;
            IsGuaranteed = false;
            ContingentIsGuaranteedStop = false;
            Reference = null;
            ExpiryDateTime = null;
        }

        /// <summary>
        /// Maps the interface one property at a time, in the public constructor's parameter order;
        /// the identifier objects are passed on as returned, not cloned here.
        /// </summary>
        internal OrderDto(IOrderDto dto)
            : this(dto.InstructionIdentifier, dto.AccountId, dto.TradingAccountId, dto.MarketId, dto.MarketName,
                   dto.OrderType, dto.Quantity, dto.TriggerPrice, dto.Status, dto.LinkedTradeInstructionIdentifier,
                   dto.CurrencyId, dto.Level, dto.ContingentStopDistance, dto.ContingentLimitDistance, dto.TrailingStep,
                   dto.TriggeringTime, dto.IsGuaranteed, dto.ContingentIsGuaranteedStop, dto.Reference, dto.ExpiryDateTime)
        {
        }

        /// <summary>
        /// Stores every argument as given. A null identifier is accepted and is handled by the
        /// null-aware equality and hashing below.
        /// </summary>
        public OrderDto(InstructionIdentifierDto instructionIdentifier, int accountId, int tradingAccountId, int marketId,
                        string marketName, OrderType orderType, decimal quantity, decimal triggerPrice, OrderStatus status,
                        InstructionIdentifierDto linkedTradeInstructionIdentifier, int currencyId, decimal level,
                        decimal? contingentStopDistance, decimal? contingentLimitDistance, decimal? trailingStep,
                        DateTime? triggeringTime, bool isGuaranteed, bool contingentIsGuaranteedStop, string reference,
                        DateTime? expiryDateTime)
        {
            InstructionIdentifier = instructionIdentifier;
            AccountId = accountId;
            TradingAccountId = tradingAccountId;
            MarketId = marketId;
            MarketName = marketName;
            OrderType = orderType;
            Quantity = quantity;
            TriggerPrice = triggerPrice;
            Status = status;
            LinkedTradeInstructionIdentifier = linkedTradeInstructionIdentifier;
            CurrencyId = currencyId;
            Level = level;
            ContingentStopDistance = contingentStopDistance;
            ContingentLimitDistance = contingentLimitDistance;
            TrailingStep = trailingStep;
            TriggeringTime = triggeringTime;
            IsGuaranteed = isGuaranteed;
            ContingentIsGuaranteedStop = contingentIsGuaranteedStop;
            Reference = reference;
            ExpiryDateTime = expiryDateTime;
        }

        /// <summary>
        /// Unlike the response types, this assigns the identifier references directly instead of
        /// updating them in place. After the call, this order and update share their
        /// InstructionIdentifier and LinkedTradeInstructionIdentifier objects.
        /// </summary>
        internal virtual void Update(OrderDto update)
        {
            InstructionIdentifier = update.InstructionIdentifier;
            AccountId = update.AccountId;
            TradingAccountId = update.TradingAccountId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            OrderType = update.OrderType;
            Quantity = update.Quantity;
            TriggerPrice = update.TriggerPrice;
            Status = update.Status;
            LinkedTradeInstructionIdentifier = update.LinkedTradeInstructionIdentifier;
            CurrencyId = update.CurrencyId;
            Level = update.Level;
            ContingentStopDistance = update.ContingentStopDistance;
            ContingentLimitDistance = update.ContingentLimitDistance;
            TrailingStep = update.TrailingStep;
            TriggeringTime = update.TriggeringTime;
            IsGuaranteed = update.IsGuaranteed;
            ContingentIsGuaranteedStop = update.ContingentIsGuaranteedStop;
            Reference = update.Reference;
            ExpiryDateTime = update.ExpiryDateTime;
        }

        /// <summary>
        /// There are no separate child fields to leave out: this checks the same properties as
        /// Equals and gives the same result for every pair.
        /// </summary>
        public bool EqualsExcludingChildren(OrderDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(InstructionIdentifier, other.InstructionIdentifier)
                && AccountId == other.AccountId
                && TradingAccountId == other.TradingAccountId
                && MarketId == other.MarketId
                && string.Equals(MarketName, other.MarketName)
                && OrderType == other.OrderType
                && Quantity == other.Quantity
                && TriggerPrice == other.TriggerPrice
                && Status == other.Status
                && Equals(LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier)
                && CurrencyId == other.CurrencyId
                && Level == other.Level
                && ContingentStopDistance == other.ContingentStopDistance
                && ContingentLimitDistance == other.ContingentLimitDistance
                && TrailingStep == other.TrailingStep
                && TriggeringTime.Equals(other.TriggeringTime)
                && IsGuaranteed == other.IsGuaranteed
                && ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop
                && string.Equals(Reference, other.Reference)
                && ExpiryDateTime.Equals(other.ExpiryDateTime);
        }

        public bool Equals(OrderDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Identifiers go through the static object.Equals, which is null-safe and then defers
            // to their own Equals. Decimal equality ignores scale, so a Quantity of 1.0m equals
            // 1.00m. TriggeringTime and ExpiryDateTime use Nullable.Equals, which compares
            // DateTime ticks and ignores Kind.
            return Equals(InstructionIdentifier, other.InstructionIdentifier)
                && AccountId == other.AccountId
                && TradingAccountId == other.TradingAccountId
                && MarketId == other.MarketId
                && string.Equals(MarketName, other.MarketName)
                && OrderType == other.OrderType
                && Quantity == other.Quantity
                && TriggerPrice == other.TriggerPrice
                && Status == other.Status
                && Equals(LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier)
                && CurrencyId == other.CurrencyId
                && Level == other.Level
                && ContingentStopDistance == other.ContingentStopDistance
                && ContingentLimitDistance == other.ContingentLimitDistance
                && TrailingStep == other.TrailingStep
                && TriggeringTime.Equals(other.TriggeringTime)
                && IsGuaranteed == other.IsGuaranteed
                && ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop
                && string.Equals(Reference, other.Reference)
                && ExpiryDateTime.Equals(other.ExpiryDateTime);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type is checked before the cast, so the cast cannot fail and
            // subclasses never compare equal to a base OrderDto.
            if (obj.GetType() != GetType()) return false;
            return Equals((OrderDto)obj);
        }

        public override int GetHashCode()
        {
            // Each step multiplies the running value by 397 and XORs in the next property. A null
            // reference contributes 0, and so does a nullable with no value.
            int hashCode = InstructionIdentifier != null ? InstructionIdentifier.GetHashCode() : 0;
            // For example, an identifier hash of 1 and an AccountId of 10 give 1 * 397 ^ 10 = 391.
            // The * operator binds tighter than ^, so no parentheses are needed.
            hashCode = hashCode * 397 ^ AccountId;
            hashCode = hashCode * 397 ^ TradingAccountId;
            hashCode = hashCode * 397 ^ MarketId;
            hashCode = hashCode * 397 ^ (MarketName != null ? MarketName.GetHashCode() : 0);
            hashCode = hashCode * 397 ^ (int)OrderType;
            hashCode = hashCode * 397 ^ Quantity.GetHashCode();
            hashCode = hashCode * 397 ^ TriggerPrice.GetHashCode();
            hashCode = hashCode * 397 ^ (int)Status;
            hashCode = hashCode * 397 ^ (LinkedTradeInstructionIdentifier != null ? LinkedTradeInstructionIdentifier.GetHashCode() : 0);
            hashCode = hashCode * 397 ^ CurrencyId;
            hashCode = hashCode * 397 ^ Level.GetHashCode();
            hashCode = hashCode * 397 ^ ContingentStopDistance.GetHashCode();
            hashCode = hashCode * 397 ^ ContingentLimitDistance.GetHashCode();
            hashCode = hashCode * 397 ^ TrailingStep.GetHashCode();
            hashCode = hashCode * 397 ^ TriggeringTime.GetHashCode();
            // A bool hashes to 1 for true and 0 for false, so each flag flips at most the lowest
            // bit of the running value.
            hashCode = hashCode * 397 ^ IsGuaranteed.GetHashCode();
            hashCode = hashCode * 397 ^ ContingentIsGuaranteedStop.GetHashCode();
            hashCode = hashCode * 397 ^ (Reference != null ? Reference.GetHashCode() : 0);
            hashCode = hashCode * 397 ^ ExpiryDateTime.GetHashCode();
            // The result changes when Update runs, so an order must not be updated while it sits
            // in a hash-based collection.
            return hashCode;
        }
    }
}
