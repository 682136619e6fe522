using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a successful response to the request to remove markets from a list.
    /// </summary>
    public interface IMarketListMarketRemovalResponseDto
    {
        /// <summary>
        /// Gets the public identifier of the updated list.
        /// </summary>
        MarketListIdDto Id { get; }

        /// <summary>
        /// Gets the IDs of the markets that were removed from the list.
        /// </summary>
        IList<int> MarketIds { get; }
    }
}
