using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>[Data Transfer Object]</summary>
    /// <remarks>Response for a Trade booking</remarks>
    public class TradeBookingResponseDto : Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.ITradeBookingResponseDto, IEquatable<TradeBookingResponseDto>
    {
        #region Properties
        /// <summary>The trade request identifier.</summary>
        public System.Guid RequestId { get; private set; }
        /// <summary>The market identifier.</summary>
        public int MarketId { get; private set; }
        /// <summary>A description of the market.</summary>
        public string MarketName { get; private set; }
        /// <summary>
        /// A reason that the trade was rejected. This will be None for successful trades.
        /// </summary>
        public TradeRejectionReason RejectionReason { get; private set; }
        /// <summary>The opened trade details.</summary>
        public Swan.Public.Api.Trading.Model.v001.Booking.OpenedTradeDto OpenedTrade { get; private set; }
        /// <summary>The opened orders linked to the trade.</summary>
        public IList<Swan.Public.Api.Trading.Model.v001.Booking.OpenedOrderDto> OpenedOrders { get; private set; }
        /// <summary>
        /// The trades closed during the opening of the trade.
        /// This value will only be populated when booking a trade with “Long/Short” position netting.
        /// </summary>
        public IList<Swan.Public.Api.Trading.Model.v001.Booking.ClosedTradeDto> ClosedTrades { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Parameterless form for internal builders: scalars start at their defaults,
        /// RejectionReason starts at None, and the child object and both lists are created empty,
        /// so a fresh instance never holds null children.
        /// </summary>
        internal TradeBookingResponseDto()
        {
            RequestId = default(System.Guid);
            MarketId = default(int);
            MarketName = default(string);
            RejectionReason = TradeRejectionReason.None;
            OpenedTrade = new Swan.Public.Api.Trading.Model.v001.Booking.OpenedTradeDto();
            OpenedOrders = new List<Swan.Public.Api.Trading.Model.v001.Booking.OpenedOrderDto>();
            ClosedTrades = new List<Swan.Public.Api.Trading.Model.v001.Booking.ClosedTradeDto>();
        }
        /// <summary>
        /// Copies every member from the interface through the public constructor. The two lists and
        /// the opened trade are stored as the same references the interface returns; nothing here
        /// copies them.
        /// </summary>
        internal TradeBookingResponseDto(Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.ITradeBookingResponseDto dto) : this(dto.RequestId, dto.MarketId, dto.MarketName, dto.RejectionReason, dto.OpenedTrade, dto.OpenedOrders, dto.ClosedTrades) { }
        #endregion

        /// <summary>Initialises a new instance of the <see cref="TradeBookingResponseDto" /> class.</summary>
        /// <param name="requestId"></param>
        /// <param name="marketId"></param>
        /// <param name="marketName"></param>
        /// <param name="rejectionReason"></param>
        /// <param name="openedTrade"></param>
        /// <param name="openedOrders"></param>
        /// <param name="closedTrades"></param>
        public TradeBookingResponseDto(System.Guid requestId, int marketId, string marketName, TradeRejectionReason rejectionReason, Swan.Public.Api.Trading.Model.v001.Booking.OpenedTradeDto openedTrade, IList<Swan.Public.Api.Trading.Model.v001.Booking.OpenedOrderDto> openedOrders, IList<Swan.Public.Api.Trading.Model.v001.Booking.ClosedTradeDto> closedTrades)
        {
            // Each argument is stored as given. Null is accepted for MarketName, OpenedTrade and
            // both lists; the public constructor does no checks.
            RequestId = requestId;
            MarketId = marketId;
            MarketName = marketName;
            RejectionReason = rejectionReason;
            OpenedTrade = openedTrade;
            OpenedOrders = openedOrders;
            ClosedTrades = closedTrades;
        }

        /// <summary>
        /// Overwrites this instance with the values of another. The update argument must not be
        /// null, because every line reads from it.
        /// </summary>
        internal virtual void Update(TradeBookingResponseDto update)
        {
            RequestId = update.RequestId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            RejectionReason = update.RejectionReason;
            // OpenedTrade is not replaced. The incoming values go to the existing OpenedTrade's
            // own Update, so anyone holding that OpenedTrade reference sees the new values. This
            // line needs this instance's OpenedTrade to be non-null.
            this.OpenedTrade.Update(update.OpenedTrade);
            // The lists are taken by reference, so both instances share the same list objects
            // after the update.
            OpenedOrders = update.OpenedOrders;
            ClosedTrades = update.ClosedTrades;
        }

        #region Equality members
        /// <summary>Determines whether the specified TradeBookingResponseDto is equal to this instance, optionally excluding Children.</summary>
        /// <param name="other">The TradeBookingResponseDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified TradeBookingResponseDto is equal to this instance excluding Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool EqualsExcludingChildren(TradeBookingResponseDto other)
        {
            // Null never matches, and the same instance always matches, before any field is
            // compared.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Only the scalar fields are compared here. OpenedTrade, OpenedOrders and ClosedTrades
            // are left out, so two responses with different trades can still match.
            return RequestId == other.RequestId 
                && MarketId == other.MarketId 
                && string.Equals(MarketName, other.MarketName) 
                && RejectionReason == other.RejectionReason;
        }

        /// <summary>Determines whether the specified TradeBookingResponseDto is equal to this instance, including Children.</summary>
        /// <param name="other">The TradeBookingResponseDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified TradeBookingResponseDto is equal to this instance including Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(TradeBookingResponseDto other)
        {
            // Full comparison. The scalar fields come first so a mismatch there returns before the
            // child collections are walked.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return RequestId == other.RequestId 
                && MarketId == other.MarketId 
                && string.Equals(MarketName, other.MarketName) 
                && RejectionReason == other.RejectionReason 
                && Equals(OpenedTrade, other.OpenedTrade) 
                && OpenedOrders.ListEquals(other.OpenedOrders) 
                && ClosedTrades.ListEquals(other.ClosedTrades);
        }
        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Object overload. Null returns false and the same reference returns true.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime types must match, so a subclass instance never equals a base
            // instance even with identical fields.
            if (obj.GetType() != GetType()) return false;
            return Equals((TradeBookingResponseDto)obj);
        }

        /// <summary>Hashes computed from the fields of an object.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Overflow on the multiplications below is intended, and unchecked keeps it from
            // throwing. Each step multiplies by 397 and then XORs in the next field, so field
            // order changes the result.
            unchecked
            {
                // Worked example for the first two steps: if RequestId hashes to 1 and MarketId is
                // 2, the running value is (1 * 397) ^ 2 = 399.
                var hashCode = RequestId.GetHashCode();
                hashCode = (hashCode * 397) ^ MarketId;
                // Null strings and null children add 0 instead of calling GetHashCode on null.
                hashCode = (hashCode * 397) ^ (MarketName != null ? MarketName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)RejectionReason;
                hashCode = (hashCode * 397) ^ (OpenedTrade != null ? OpenedTrade.GetHashCode() : 0);
                // Uses only the lists' item counts, which lists equal under ListEquals share.
                hashCode = (hashCode * 397) ^ (OpenedOrders != null ? OpenedOrders.Count : 0);
                hashCode = (hashCode * 397) ^ (ClosedTrades != null ? ClosedTrades.Count : 0);
                return hashCode;
            }
        }
        #endregion
    }
    /// <summary>[Data Transfer Object]</summary>
    /// <remarks>A trade that has not been allocated.</remarks>
    public class TradeDto : Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.ITradeDto, IEquatable<TradeDto>
    {
        #region Properties
        /// <summary>The instruction identifier.</summary>
        public Swan.Public.Api.Trading.Model.v001.Booking.InstructionIdentifierDto InstructionIdentifier { get; private set; }
        /// <summary>The account identifier.</summary>
        public int AccountId { get; private set; }
        /// <summary>The trading account identifier.</summary>
        public int TradingAccountId { get; private set; }
        /// <summary>The market identifier.</summary>
        public int MarketId { get; private set; }
        /// <summary>A description of the market.</summary>
        public string MarketName { get; private set; }
        /// <summary>
        /// For spreadbetting markets: the amount staked per point of movement in the underlying market.<br />
        /// For CFDs: the number of units to trade. When the UnitType is GBP.CFD, the are multiplied by the MarketValue to produce the final quantity.
        /// </summary>
        public decimal Quantity { get; private set; }
        /// <summary>The time that the booking was submitted.</summary>
        public DateTime BookingTime { get; private set; }
        /// <summary>The price currently offered by the market when the booking is received.</summary>
        public decimal CurrentPrice { get; private set; }
        /// <summary>The change in price since the trade was taken.</summary>
        public decimal OpenPnl { get; private set; }
        /// <summary>The currency identifier.</summary>
        public int CurrencyId { get; private set; }
        /// <summary>The amount to be source from member capital.</summary>
        public decimal MarginRequirement { get; private set; }
        /// <summary>The master’s booking price. Used for trade reporting purposes.</summary>
        public decimal BookingPrice { get; private set; }
        /// <summary>
        /// Indicates whether there are linked orders for the slave trade.
        /// This attribute only exists for subset trades that are returned as part of an execution report.
        /// </summary>
        public bool HasLinkedOrders { get; private set; }
        /// <summary>An optional free-format field that you can use to attach notes to the trade.</summary>
        public string Reference { get; private set; }
        /// <summary>
        /// The status of this trade, e.g. open or closed.
        /// </summary>
        public Swan.Public.Api.Trading.Model.v001.Booking.TradeStatus Status { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// InstructionIdentifier starts as a new empty object and Status starts as Open; every
        /// other field starts at its default.
        /// </summary>
        internal TradeDto()
        {
            InstructionIdentifier = new Swan.Public.Api.Trading.Model.v001.Booking.InstructionIdentifierDto();
            AccountId = default(int);
            TradingAccountId = default(int);
            MarketId = default(int);
            MarketName = default(string);
            Quantity = default(decimal);
            BookingTime = default(DateTime);
            CurrentPrice = default(decimal);
            OpenPnl = default(decimal);
            CurrencyId = default(int);
            MarginRequirement = default(decimal);
            BookingPrice = default(decimal);
            HasLinkedOrders = default(bool);
            Reference = default(string);
            Status = Swan.Public.Api.Trading.Model.v001.Booking.TradeStatus.Open;
        }
        /// <summary>
        /// Copies every member from the interface. InstructionIdentifier is stored as the same
        /// reference the interface returns.
        /// </summary>
        internal TradeDto(Swan.Public.Api.Trading.Model.v001.Interfaces.Booking.ITradeDto dto) : this(dto.InstructionIdentifier, dto.AccountId, dto.TradingAccountId, dto.MarketId, dto.MarketName, dto.Quantity, dto.BookingTime, dto.CurrentPrice, dto.OpenPnl, dto.CurrencyId, dto.MarginRequirement, dto.BookingPrice, dto.HasLinkedOrders, dto.Reference, dto.Status) { }
        #endregion

        /// <summary>Initialises a new instance of the <see cref="TradeDto" /> class.</summary>
        /// <param name="instructionIdentifier"></param>
        /// <param name="accountId"></param>
        /// <param name="tradingAccountId"></param>
        /// <param name="marketId"></param>
        /// <param name="marketName"></param>
        /// <param name="quantity"></param>
        /// <param name="bookingTime"></param>
        /// <param name="currentPrice"></param>
        /// <param name="openPnl"></param>
        /// <param name="currencyId"></param>
        /// <param name="marginRequirement"></param>
        /// <param name="bookingPrice"></param>
        /// <param name="hasLinkedOrders"></param>
        /// <param name="reference"></param>
        /// <param name="status"></param>
        public TradeDto(Swan.Public.Api.Trading.Model.v001.Booking.InstructionIdentifierDto instructionIdentifier, int accountId, int tradingAccountId, int marketId, string marketName, decimal quantity, DateTime bookingTime, decimal currentPrice, decimal openPnl, int currencyId, decimal marginRequirement, decimal bookingPrice, bool hasLinkedOrders, string reference, Swan.Public.Api.Trading.Model.v001.Booking.TradeStatus status)
        {
            // All fifteen values are stored exactly as given, with no range or null checks.
            InstructionIdentifier = instructionIdentifier;
            AccountId = accountId;
            TradingAccountId = tradingAccountId;
            MarketId = marketId;
            MarketName = marketName;
            Quantity = quantity;
            BookingTime = bookingTime;
            CurrentPrice = currentPrice;
            OpenPnl = openPnl;
            CurrencyId = currencyId;
            MarginRequirement = marginRequirement;
            BookingPrice = bookingPrice;
            HasLinkedOrders = hasLinkedOrders;
            Reference = reference;
            Status = status;
        }

        /// <summary>
        /// Replaces every field, including the InstructionIdentifier reference itself, so both
        /// instances then share one identifier object. The update argument must not be null.
        /// </summary>
        internal virtual void Update(TradeDto update)
        {
            InstructionIdentifier = update.InstructionIdentifier;
            AccountId = update.AccountId;
            TradingAccountId = update.TradingAccountId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            Quantity = update.Quantity;
            BookingTime = update.BookingTime;
            CurrentPrice = update.CurrentPrice;
            OpenPnl = update.OpenPnl;
            CurrencyId = update.CurrencyId;
            MarginRequirement = update.MarginRequirement;
            BookingPrice = update.BookingPrice;
            HasLinkedOrders = update.HasLinkedOrders;
            Reference = update.Reference;
            Status = update.Status;
        }

        #region Equality members
        /// <summary>Determines whether the specified TradeDto is equal to this instance, optionally excluding Children.</summary>
        /// <param name="other">The TradeDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified TradeDto is equal to this instance excluding Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool EqualsExcludingChildren(TradeDto other)
        {
            // Null never matches, and the same instance always matches.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // TradeDto has no collection children, so this check and Equals compare the same set
            // of fields.
            return Equals(InstructionIdentifier, other.InstructionIdentifier) 
                && AccountId == other.AccountId 
                && TradingAccountId == other.TradingAccountId 
                && MarketId == other.MarketId 
                && string.Equals(MarketName, other.MarketName) 
                && Quantity == other.Quantity 
                && BookingTime == other.BookingTime 
                && CurrentPrice == other.CurrentPrice 
                && OpenPnl == other.OpenPnl 
                && CurrencyId == other.CurrencyId 
                && MarginRequirement == other.MarginRequirement 
                && BookingPrice == other.BookingPrice 
                && HasLinkedOrders == other.HasLinkedOrders 
                && string.Equals(Reference, other.Reference) 
                && Status == other.Status;
        }

        /// <summary>Determines whether the specified TradeDto is equal to this instance, including Children.</summary>
        /// <param name="other">The TradeDto to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified TradeDto is equal to this instance including Children values; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(TradeDto other)
        {
            // Same comparison as EqualsExcludingChildren, because this type has no child lists.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // InstructionIdentifier goes through the static object.Equals, so null on both sides
            // counts as equal.
            return Equals(InstructionIdentifier, other.InstructionIdentifier) 
                && AccountId == other.AccountId 
                && TradingAccountId == other.TradingAccountId 
                && MarketId == other.MarketId 
                && string.Equals(MarketName, other.MarketName) 
                && Quantity == other.Quantity 
                && BookingTime == other.BookingTime 
                && CurrentPrice == other.CurrentPrice 
                && OpenPnl == other.OpenPnl 
                && CurrencyId == other.CurrencyId 
                && MarginRequirement == other.MarginRequirement 
                && BookingPrice == other.BookingPrice 
                && HasLinkedOrders == other.HasLinkedOrders 
                && string.Equals(Reference, other.Reference) 
                && Status == other.Status;
        }
        /// <summary>Determines whether the specified object is equal to this instance.</summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null returns false and the same reference returns true.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime types must match before the cast.
            if (obj.GetType() != GetType()) return false;
            return Equals((TradeDto)obj);
        }

        /// <summary>Hashes computed from the fields of an object.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            // Overflow is intended here and wraps instead of throwing. The order of the fields
            // matters to the result.
            unchecked
            {
                // A null InstructionIdentifier contributes 0 to the starting value.
                var hashCode = (InstructionIdentifier != null ? InstructionIdentifier.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ AccountId;
                hashCode = (hashCode * 397) ^ TradingAccountId;
                hashCode = (hashCode * 397) ^ MarketId;
                hashCode = (hashCode * 397) ^ (MarketName != null ? MarketName.GetHashCode() : 0);
                // Decimal values that compare equal also hash equal, so 1.0m and 1.00m give the
                // same contribution here, just as they pass the == check above.
                hashCode = (hashCode * 397) ^ Quantity.GetHashCode();
                hashCode = (hashCode * 397) ^ BookingTime.GetHashCode();
                hashCode = (hashCode * 397) ^ CurrentPrice.GetHashCode();
                hashCode = (hashCode * 397) ^ OpenPnl.GetHashCode();
                hashCode = (hashCode * 397) ^ CurrencyId;
                hashCode = (hashCode * 397) ^ MarginRequirement.GetHashCode();
                hashCode = (hashCode * 397) ^ BookingPrice.GetHashCode();
                // A bool hashes to 1 for true and 0 for false.
                hashCode = (hashCode * 397) ^ HasLinkedOrders.GetHashCode();
                hashCode = (hashCode * 397) ^ (Reference != null ? Reference.GetHashCode() : 0);
                // Status adds its underlying enum integer.
                hashCode = (hashCode * 397) ^ (int)Status;
                return hashCode;
            }
        }
        #endregion
    }
}
