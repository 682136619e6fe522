using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a request to remove markets from a private market list.
    /// </summary>
    public interface IMarketListMarketRemovalRequestDto
    {
        /// <summary>
        /// Gets the IDs of the markets to remove from the list.
        /// </summary>
        IList<int> MarketIds { get; }
    }
}
