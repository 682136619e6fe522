using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a request to add markets to a private market list.
    /// </summary>
    public interface IMarketListMarketAdditionRequestDto
    {
        /// <summary>
        /// Gets the IDs of the markets to add to the list.
        /// </summary>
        IList<int> MarketIds { get; }
    }
}
