using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a successful response to the request to add markets into a list.
    /// </summary>
    public interface IMarketListMarketAdditionResponseDto
    {
        /// <summary>
        /// Gets the public identifier of the updated list.
        /// </summary>
        MarketListIdDto Id { get; }

        /// <summary>
        /// Gets the IDs of the markets that were added to the list.
        /// </summary>
        IList<int> MarketIds { get; }
    }
}
