using System;
using System.Collections.Generic;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Request to remove from a private market list the markets with the given ids.
    /// </summary>
    public class MarketListMarketRemovalRequestDto : IMarketListMarketRemovalRequestDto, IEquatable<MarketListMarketRemovalRequestDto>
    {
        public IList<int> MarketIds { get; private set; }

        internal MarketListMarketRemovalRequestDto()
        {
            MarketIds = new List<int>();
        }

        /// <summary>
        /// Keeps the caller's list reference.
        /// </summary>
        public MarketListMarketRemovalRequestDto(IList<int> marketIds)
        {
            MarketIds = marketIds;
        }

        internal virtual void Update(MarketListMarketRemovalRequestDto update)
        {
            MarketIds = update.MarketIds;
        }

        public bool Equals(MarketListMarketRemovalRequestDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return MarketIds.ListEquals(other.MarketIds);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((MarketListMarketRemovalRequestDto)obj);
        }

        public override int GetHashCode()
        {
            // Hashes only the number of ids, which lists equal under ListEquals share.
            return MarketIds != null ? MarketIds.Count : 0;
        }
    }
}
