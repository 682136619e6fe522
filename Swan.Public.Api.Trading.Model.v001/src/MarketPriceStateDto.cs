using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// The six flags of a price's state. The trading calculator reads it through
    /// IMarketTradingPriceStateEntity.
    /// </summary>
    public class MarketPriceStateDto : IMarketPriceStateDto, IMarketTradingPriceStateEntity, IEquatable<MarketPriceStateDto>
    {
        public bool Indicative { get; private set; }

        public bool Fast { get; private set; }

        public bool Wide { get; private set; }

        public bool Stale { get; private set; }

        public bool Misconfigured { get; private set; }

        public bool Unavailable { get; private set; }

        internal MarketPriceStateDto()
        {
        }

        public MarketPriceStateDto(bool indicative, bool fast, bool wide, bool stale, bool misconfigured, bool unavailable)
        {
            Indicative = indicative;
            Fast = fast;
            Wide = wide;
            Stale = stale;
            Misconfigured = misconfigured;
            Unavailable = unavailable;
        }

        /// <summary>
        /// Copies in place rather than replacing the object, so MarketPriceSummaryDto.Update keeps
        /// its State reference and every holder sees the new flags. update must not be null.
        /// </summary>
        internal virtual void Update(MarketPriceStateDto update)
        {
            Indicative = update.Indicative;
            Fast = update.Fast;
            Wide = update.Wide;
            Stale = update.Stale;
            Misconfigured = update.Misconfigured;
            Unavailable = update.Unavailable;
        }

        public bool Equals(MarketPriceStateDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Indicative == other.Indicative && Fast == other.Fast && Wide == other.Wide && Stale == other.Stale && Misconfigured == other.Misconfigured && Unavailable == other.Unavailable;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match, so a subclass instance never equals this type.
            if (obj.GetType() != GetType()) return false;
            return Equals((MarketPriceStateDto)obj);
        }

        /// <summary>
        /// Each step multiplies by 397 and XORs in the next flag. By the sixth flag the product
        /// exceeds int range, and unchecked makes it wrap instead of throwing. Order matters:
        /// Indicative alone and Unavailable alone give different codes.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Indicative.GetHashCode();
                hashCode = (hashCode * 397) ^ Fast.GetHashCode();
                hashCode = (hashCode * 397) ^ Wide.GetHashCode();
                hashCode = (hashCode * 397) ^ Stale.GetHashCode();
                hashCode = (hashCode * 397) ^ Misconfigured.GetHashCode();
                hashCode = (hashCode * 397) ^ Unavailable.GetHashCode();
                return hashCode;
            }
        }
    }
}
