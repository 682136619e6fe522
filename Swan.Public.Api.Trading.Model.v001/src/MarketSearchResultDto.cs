using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// One market found by a search: its id and name.
    /// </summary>
    public class MarketSearchResultDto : IMarketSearchResultDto, IEquatable<MarketSearchResultDto>
    {
        public int Id { get; private set; }

        public string Name { get; private set; }

        internal MarketSearchResultDto()
        {
        }

        public MarketSearchResultDto(int id, string name)
        {
            Id = id;
            Name = name;
        }

        internal virtual void Update(MarketSearchResultDto update)
        {
            Id = update.Id;
            Name = update.Name;
        }

        /// <summary>
        /// The name, as the search drop-down lists it.
        /// </summary>
        public override string ToString()
        {
            // Returns null when Name was never set.
            return Name;
        }

        public bool Equals(MarketSearchResultDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // string.Equals is ordinal and case-sensitive, and it treats two null names as equal.
            return Id == other.Id && string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((MarketSearchResultDto)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets Id * 397 wrap for large ids. A null Name contributes 0.
                return (Id * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            }
        }
    }
}
