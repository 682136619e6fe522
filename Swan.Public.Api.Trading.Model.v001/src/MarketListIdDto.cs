using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Identifies a market list by its type and id. Value equality makes it usable as a
    /// dictionary key.
    /// </summary>
    public class MarketListIdDto : IMarketListIdDto, IEquatable<MarketListIdDto>
    {
        /// <summary>
        /// The id of a list made up on the client from a set of market ids.
        /// </summary>
        public static MarketListIdDto CustomMarketListId
        {
            get { return new MarketListIdDto(MarketListType.Custom, 0); }
        }

        public MarketListType Type { get; private set; }

        public int Id { get; private set; }

        /// <summary>
        /// The type in the bits from 48 up and the id in the low 48 bits, which is what callers
        /// send to the server.
        /// </summary>
        public long CompositeId
        {
            get { return ((long)Type << 48) | (uint)Id; }
        }

        internal MarketListIdDto()
        {
        }

        public MarketListIdDto(MarketListType type, int id)
        {
            Type = type;
            Id = id;
        }

        internal virtual void Update(MarketListIdDto update)
        {
            Type = update.Type;
            Id = update.Id;
        }

        public bool Equals(MarketListIdDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Type == other.Type && Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((MarketListIdDto)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((int)Type * 397) ^ Id;
            }
        }
    }
}
