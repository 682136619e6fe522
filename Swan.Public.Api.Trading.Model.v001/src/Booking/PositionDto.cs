/*
 * Holds one position: its identifier, client and trading accounts, market, quantity, current
 * price, OpenPnL, currency, margin requirement and status. Internal code creates an empty
 * instance, copies one from IPositionDto or builds one from eleven values, then replaces all
 * values with Update. Equality compares every property, with the identifier compared by value.
 * GetHashCode mixes the same properties, so equal positions hash alike.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Setters are private, so after construction the internal Update is the only member that
    /// changes values.
    /// </summary>
    public class PositionDto : IPositionDto, IEquatable<PositionDto>
    {
        public PositionIdentifierDto Identifier { get; private set; }
        public int ClientAccountId { get; private set; }
        public int TradingAccountId { get; private set; }
        public int MarketId { get; private set; }
        public string MarketName { get; private set; }
        public decimal Quantity { get; private set; }
        public decimal CurrentPrice { get; private set; }
        public decimal OpenPnL { get; private set; }
        public int CurrencyId { get; private set; }
        public decimal MarginRequirement { get; private set; }
        public PositionStatus Status { get; private set; }

        /// <summary>
        /// Status takes default(PositionStatus), which is the enum's zero value. Identifier starts
        /// as an empty object rather than null.
        /// </summary>
        internal PositionDto()
        {
            Identifier = new PositionIdentifierDto();
            ClientAccountId = 0;
            TradingAccountId = 0;
            MarketId = 0;
            MarketName = null;
            Quantity = 0m;
            CurrentPrice = 0m;
            OpenPnL = 0m;
            CurrencyId = 0;
            MarginRequirement = 0m;
            Status = default(PositionStatus);
        }

        /// <summary>
        /// Copies from the interface in the public constructor's parameter order; Identifier is
        /// passed on as returned, not cloned.
        /// </summary>
        internal PositionDto(IPositionDto dto)
            : this(dto.Identifier, dto.ClientAccountId, dto.TradingAccountId, dto.MarketId, dto.MarketName,
                   dto.Quantity, dto.CurrentPrice, dto.OpenPnL, dto.CurrencyId, dto.MarginRequirement, dto.Status)
        {
        }

        public PositionDto(PositionIdentifierDto identifier, int clientAccountId, int tradingAccountId, int marketId,
                           string marketName, decimal quantity, decimal currentPrice, decimal openPnL, int currencyId,
                           decimal marginRequirement, PositionStatus status)
        {
            Identifier = identifier;
            ClientAccountId = clientAccountId;
            TradingAccountId = tradingAccountId;
            MarketId = marketId;
            MarketName = marketName;
            Quantity = quantity;
            CurrentPrice = currentPrice;
            OpenPnL = openPnL;
            CurrencyId = currencyId;
            MarginRequirement = marginRequirement;
            Status = status;
        }

        /// <summary>
        /// Assigns Identifier by reference rather than calling its Update, so afterwards this
        /// position and update share one identifier object; update must not be null.
        /// </summary>
        internal virtual void Update(PositionDto update)
        {
            Identifier = update.Identifier;
            ClientAccountId = update.ClientAccountId;
            TradingAccountId = update.TradingAccountId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            Quantity = update.Quantity;
            CurrentPrice = update.CurrentPrice;
            OpenPnL = update.OpenPnL;
            CurrencyId = update.CurrencyId;
            MarginRequirement = update.MarginRequirement;
            Status = update.Status;
        }

        /// <summary>
        /// Checks exactly the same properties as Equals, so the two always agree for this type.
        /// </summary>
        public bool EqualsExcludingChildren(PositionDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(Identifier, other.Identifier)
                && ClientAccountId == other.ClientAccountId
                && TradingAccountId == other.TradingAccountId
                && MarketId == other.MarketId
                && string.Equals(MarketName, other.MarketName)
                && Quantity == other.Quantity
                && CurrentPrice == other.CurrentPrice
                && OpenPnL == other.OpenPnL
                && CurrencyId == other.CurrencyId
                && MarginRequirement == other.MarginRequirement
                && Status == other.Status;
        }

        public bool Equals(PositionDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Identifier goes through the null-safe static object.Equals and then
            // PositionIdentifierDto.Equals, so distinct identifier objects with the same
            // SurrogateId match. Decimals compare by value regardless of scale, so 2.50m equals
            // 2.5m.
            return Equals(Identifier, other.Identifier)
                && ClientAccountId == other.ClientAccountId
                && TradingAccountId == other.TradingAccountId
                && MarketId == other.MarketId
                && string.Equals(MarketName, other.MarketName)
                && Quantity == other.Quantity
                && CurrentPrice == other.CurrentPrice
                && OpenPnL == other.OpenPnL
                && CurrencyId == other.CurrencyId
                && MarginRequirement == other.MarginRequirement
                && Status == other.Status;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime type must match exactly, so a subclass of PositionDto never equals a
            // base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((PositionDto)obj);
        }

        public override int GetHashCode()
        {
            // Starts from the identifier's hash, which comes from SurrogateId, then folds in each
            // field as hash * 397 ^ field. A null identifier or name contributes 0.
            int hashCode = Identifier != null ? Identifier.GetHashCode() : 0;
            hashCode = hashCode * 397 ^ ClientAccountId;
            hashCode = hashCode * 397 ^ TradingAccountId;
            hashCode = hashCode * 397 ^ MarketId;
            hashCode = hashCode * 397 ^ (MarketName != null ? MarketName.GetHashCode() : 0);
            hashCode = hashCode * 397 ^ Quantity.GetHashCode();
            hashCode = hashCode * 397 ^ CurrentPrice.GetHashCode();
            hashCode = hashCode * 397 ^ OpenPnL.GetHashCode();
            hashCode = hashCode * 397 ^ CurrencyId;
            hashCode = hashCode * 397 ^ MarginRequirement.GetHashCode();
            // Status enters as its underlying integer value.
            hashCode = hashCode * 397 ^ (int)Status;
            // Update changes every hashed field, so a position must not be updated while it is a
            // key in a hash-based collection.
            return hashCode;
        }
    }
}
