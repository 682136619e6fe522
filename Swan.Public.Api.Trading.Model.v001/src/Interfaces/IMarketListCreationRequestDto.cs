using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a request to create a new private market list.
    /// </summary>
    public interface IMarketListCreationRequestDto
    {
        /// <summary>
        /// Gets the private market list name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the market IDs to initialise the list with.
        /// </summary>
        IList<int> MarketIds { get; }
    }
}
