/*
 * Describes a request to book a trade: market and currency, quantity, the price identifier with
 * its bid and offer, optional stop and limit distances and trailing step, and ForceOpen and
 * guaranteed-stop flags. It can be created empty, copied from ITradeBookingRequestDto or built
 * from values, and internal code overwrites it with Update. Equality is by value over all eleven
 * properties, and GetHashCode mixes the same ones, so equal requests hash alike.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    public class TradeBookingRequestDto : ITradeBookingRequestDto, IEquatable<TradeBookingRequestDto>
    {
        public int MarketId { get; private set; }
        public int CurrencyId { get; private set; }
        public decimal Quantity { get; private set; }
        public long PriceId { get; private set; }
        public decimal BookingBid { get; private set; }
        public decimal BookingOffer { get; private set; }
        public decimal? StopDistance { get; private set; }
        public decimal? LimitDistance { get; private set; }
        public decimal? TrailingStep { get; private set; }
        public bool ForceOpen { get; private set; }
        public bool IsGuaranteedStop { get; private set; }

        /// <summary>
        /// Leaves the three optional distances null rather than 0m, and equality treats null and 0m
        /// as different values.
        /// </summary>
        internal TradeBookingRequestDto()
        {
            MarketId = 0;
            CurrencyId = 0;
            Quantity = 0m;
            PriceId = 0L;
            BookingBid = 0m;
            BookingOffer = 0m;
            StopDistance = null;
            LimitDistance = null;
            TrailingStep = null;
            ForceOpen = false;
            IsGuaranteedStop = false;
        }

        /// <summary>
        /// Every property is a value type, so the copy holds its own values and is independent of
        /// the source afterwards.
        /// </summary>
        internal TradeBookingRequestDto(ITradeBookingRequestDto dto)
            : this(dto.MarketId, dto.CurrencyId, dto.Quantity, dto.PriceId, dto.BookingBid, dto.BookingOffer,
                   dto.StopDistance, dto.LimitDistance, dto.TrailingStep, dto.ForceOpen, dto.IsGuaranteedStop)
        {
        }

        public TradeBookingRequestDto(int marketId, int currencyId, decimal quantity, long priceId, decimal bookingBid,
                                      decimal bookingOffer, decimal? stopDistance, decimal? limitDistance,
                                      decimal? trailingStep, bool forceOpen, bool isGuaranteedStop)
        {
            MarketId = marketId;
            CurrencyId = currencyId;
            Quantity = quantity;
            PriceId = priceId;
            BookingBid = bookingBid;
            BookingOffer = bookingOffer;
            StopDistance = stopDistance;
            LimitDistance = limitDistance;
            TrailingStep = trailingStep;
            ForceOpen = forceOpen;
            IsGuaranteedStop = isGuaranteedStop;
        }

        /// <summary>
        /// Nothing is shared with update after this call, because only values are copied; update
        /// must not be null.
        /// </summary>
        internal virtual void Update(TradeBookingRequestDto update)
        {
            MarketId = update.MarketId;
            CurrencyId = update.CurrencyId;
            Quantity = update.Quantity;
            PriceId = update.PriceId;
            BookingBid = update.BookingBid;
            BookingOffer = update.BookingOffer;
            StopDistance = update.StopDistance;
            LimitDistance = update.LimitDistance;
            TrailingStep = update.TrailingStep;
            ForceOpen = update.ForceOpen;
            IsGuaranteedStop = update.IsGuaranteedStop;
        }

        /// <summary>
        /// With no child objects, this checks the same properties as Equals and always agrees with
        /// it.
        /// </summary>
        public bool EqualsExcludingChildren(TradeBookingRequestDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return MarketId == other.MarketId
                && CurrencyId == other.CurrencyId
                && Quantity == other.Quantity
                && PriceId == other.PriceId
                && BookingBid == other.BookingBid
                && BookingOffer == other.BookingOffer
                && StopDistance == other.StopDistance
                && LimitDistance == other.LimitDistance
                && TrailingStep == other.TrailingStep
                && ForceOpen == other.ForceOpen
                && IsGuaranteedStop == other.IsGuaranteedStop;
        }

        public bool Equals(TradeBookingRequestDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // A missing stop differs from a stop of 0m, because == on nullable decimals is false
            // when only one side is null. BookingBid and BookingOffer compare exactly as decimals.
            return MarketId == other.MarketId
                && CurrencyId == other.CurrencyId
                && Quantity == other.Quantity
                && PriceId == other.PriceId
                && BookingBid == other.BookingBid
                && BookingOffer == other.BookingOffer
                && StopDistance == other.StopDistance
                && LimitDistance == other.LimitDistance
                && TrailingStep == other.TrailingStep
                && ForceOpen == other.ForceOpen
                && IsGuaranteedStop == other.IsGuaranteedStop;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime type must match exactly, so a derived request never equals a base
            // request even with identical values.
            if (obj.GetType() != GetType()) return false;
            return Equals((TradeBookingRequestDto)obj);
        }

        public override int GetHashCode()
        {
            // Seeds the hash with MarketId and folds each later field in as hash * 397 ^ field.
            // For MarketId 2 and CurrencyId 3, the first step gives 794 ^ 3 = 793.
            int hashCode = MarketId;
            hashCode = hashCode * 397 ^ CurrencyId;
            hashCode = hashCode * 397 ^ Quantity.GetHashCode();
            hashCode = hashCode * 397 ^ PriceId.GetHashCode();
            hashCode = hashCode * 397 ^ BookingBid.GetHashCode();
            hashCode = hashCode * 397 ^ BookingOffer.GetHashCode();
            // A null distance contributes 0, because Nullable.GetHashCode returns 0 when there is
            // no value.
            hashCode = hashCode * 397 ^ StopDistance.GetHashCode();
            hashCode = hashCode * 397 ^ LimitDistance.GetHashCode();
            hashCode = hashCode * 397 ^ TrailingStep.GetHashCode();
            // true hashes to 1 and false to 0, so each flag flips at most the lowest bit of the
            // running value.
            hashCode = hashCode * 397 ^ ForceOpen.GetHashCode();
            hashCode = hashCode * 397 ^ IsGuaranteedStop.GetHashCode();
            // Update changes every field used here, so a request must not be updated while it is a
            // key in a hash-based collection.
            return hashCode;
        }
    }
}
