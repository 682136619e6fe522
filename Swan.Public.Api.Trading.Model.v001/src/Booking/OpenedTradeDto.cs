using System;

using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Represents a trade that was successfully opened on the platform. Includes data about the initial trade and any Step or Limit orders that were
    /// attached to the position.
    /// </summary>
    public class OpenedTradeDto : IOpenedTradeDto, IEquatable<OpenedTradeDto>
    {
        /// <summary>
        /// Instruction identifier.
        /// </summary>
        public InstructionIdentifierDto InstructionIdentifier { get; private set; }

        /// <summary>
        /// The quantity.
        /// </summary>
        public Decimal Quantity { get; private set; }

        /// <summary>
        /// The new open quantity.
        /// </summary>
        public Decimal NewOpenQuantity { get; private set; }

        /// <summary>
        /// Currency id.
        /// </summary>
        public Int32 CurrencyId { get; private set; }

        /// <summary>
        /// The price the trade was actually opened at.
        /// </summary>
        public Decimal TradePrice { get; private set; }

        /// <summary>
        /// The price the client requested the trade was opened at.
        /// </summary>
        public Decimal RequestedPrice { get; private set; }

        /// <summary>
        /// Reference for the trade, as supplied by the caller.
        /// </summary>
        public String Reference { get; private set; }

        /// <summary>
        /// Expiry if a binary trade, null if not a binary trade.
        /// </summary>
        public DateTime? MarketExpiry { get; private set; }

        /// <summary>
        /// The default instruction identifier is a fresh object so Update on the containing
        /// response can call into it without a null check.
        /// </summary>
        internal OpenedTradeDto()
        {
            this.InstructionIdentifier = new InstructionIdentifierDto();
            this.Quantity = 0;
            this.NewOpenQuantity = 0;
            this.CurrencyId = 0;
            this.TradePrice = 0;
            this.RequestedPrice = 0;
            this.Reference = null;
            this.MarketExpiry = null;
        }

        /// <summary>
        /// The copy keeps the source's InstructionIdentifierDto reference rather than cloning it.
        /// </summary>
        internal OpenedTradeDto(IOpenedTradeDto dto) : this(dto.InstructionIdentifier, dto.Quantity, dto.NewOpenQuantity, dto.CurrencyId, dto.TradePrice, dto.RequestedPrice, dto.Reference, dto.MarketExpiry)
        { }

        /// <summary>
        /// Constructor for a <see cref="Swan.OpenedTradeDto"/>.
        /// </summary>
        public OpenedTradeDto(InstructionIdentifierDto instructionIdentifier, Decimal quantity, Decimal newOpenQuantity, Int32 currencyId, Decimal tradePrice, Decimal requestedPrice, String reference, DateTime? marketExpiry)
        {
            this.InstructionIdentifier = instructionIdentifier;
            this.Quantity = quantity;
            this.NewOpenQuantity = newOpenQuantity;
            this.CurrencyId = currencyId;
            this.TradePrice = tradePrice;
            this.RequestedPrice = requestedPrice;
            this.Reference = reference;
            this.MarketExpiry = marketExpiry;
        }

        /// <summary>
        /// Every field is overwritten, including Reference and MarketExpiry, so a null in the
        /// source clears the value here.
        /// </summary>
        internal virtual void Update(OpenedTradeDto update)
        {
            this.InstructionIdentifier = update.InstructionIdentifier;
            this.Quantity = update.Quantity;
            this.NewOpenQuantity = update.NewOpenQuantity;
            this.CurrencyId = update.CurrencyId;
            this.TradePrice = update.TradePrice;
            this.RequestedPrice = update.RequestedPrice;
            this.Reference = update.Reference;
            this.MarketExpiry = update.MarketExpiry;
        }

        /// <summary>
        /// Equals method for a <see cref="Swan.OpenedTradeDto"/> ignoring child objects.
        /// </summary>
        public Boolean EqualsExcludingChildren(OpenedTradeDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Equals(this.InstructionIdentifier, other.InstructionIdentifier) &&
                   this.Quantity == other.Quantity &&
                   this.NewOpenQuantity == other.NewOpenQuantity &&
                   this.CurrencyId == other.CurrencyId &&
                   this.TradePrice == other.TradePrice &&
                   this.RequestedPrice == other.RequestedPrice &&
                   String.Equals(this.Reference, other.Reference) &&
                   this.MarketExpiry == other.MarketExpiry;
        }

        /// <summary>
        /// Equals method for a <see cref="Swan.OpenedTradeDto"/>.
        /// </summary>
        public Boolean Equals(OpenedTradeDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Decimal equality is by numeric value, so a trade price of 1.50 equals one of 1.5.
            return Equals(this.InstructionIdentifier, other.InstructionIdentifier) &&
                   this.Quantity == other.Quantity &&
                   this.NewOpenQuantity == other.NewOpenQuantity &&
                   this.CurrencyId == other.CurrencyId &&
                   this.TradePrice == other.TradePrice &&
                   this.RequestedPrice == other.RequestedPrice &&
                   String.Equals(this.Reference, other.Reference) &&
                   this.MarketExpiry == other.MarketExpiry;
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
            return this.Equals((OpenedTradeDto)obj);
        }

        /// <inheritdoc />
        public override Int32 GetHashCode()
        {
            // Unchecked lets the multiply by 397 wrap on overflow instead of throwing.
            unchecked
            {
                Int32 hashCode = (this.InstructionIdentifier != null ? this.InstructionIdentifier.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this.Quantity.GetHashCode();
                hashCode = (hashCode * 397) ^ this.NewOpenQuantity.GetHashCode();
                hashCode = (hashCode * 397) ^ this.CurrencyId;
                hashCode = (hashCode * 397) ^ this.TradePrice.GetHashCode();
                hashCode = (hashCode * 397) ^ this.RequestedPrice.GetHashCode();
                hashCode = (hashCode * 397) ^ (this.Reference != null ? this.Reference.GetHashCode() : 0);
                // A null MarketExpiry hashes to zero, consistent with Equals treating two nulls as
                // equal.
                hashCode = (hashCode * 397) ^ this.MarketExpiry.GetHashCode();
                return hashCode;
            }
        }
    }
}
