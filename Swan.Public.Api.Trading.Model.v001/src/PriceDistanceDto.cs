using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// A distance from the price, in points or as a percentage.
    /// </summary>
    public class PriceDistanceDto : IPriceDistanceDto, IEquatable<PriceDistanceDto>
    {
        public decimal Distance { get; private set; }

        public DistanceType DistanceType { get; private set; }

        /// <summary>
        /// Starts as a distance of 0 in Points until Update sets it.
        /// </summary>
        internal PriceDistanceDto()
        {
            DistanceType = DistanceType.Points;
        }

        public PriceDistanceDto(decimal distance, DistanceType distanceType)
        {
            Distance = distance;
            DistanceType = distanceType;
        }

        /// <summary>
        /// update must not be null.
        /// </summary>
        internal virtual void Update(PriceDistanceDto update)
        {
            Distance = update.Distance;
            DistanceType = update.DistanceType;
        }

        public bool Equals(PriceDistanceDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // decimal == compares value, not scale: 5.0 and 5.00 are equal, and decimal hashes
            // agree with that.
            return Distance == other.Distance && DistanceType == other.DistanceType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((PriceDistanceDto)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiplication by 397 wrap on overflow instead of throwing in a
            // checked build.
            unchecked
            {
                return (Distance.GetHashCode() * 397) ^ (int)DistanceType;
            }
        }
    }
}
