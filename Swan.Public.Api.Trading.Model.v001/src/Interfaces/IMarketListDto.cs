using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a market list or market category.
    /// </summary>
    public interface IMarketListDto
    {
        /// <summary>
        /// Gets the public identifier of the list.
        /// </summary>
        MarketListIdDto Id { get; }

        /// <summary>
        /// Gets the name of the list.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets a value indicating whether this is the default system list for the client.
        /// </summary>
        bool IsDefault { get; }

        /// <summary>
        /// Gets the public identifier of the parent of this list (or null if it is a root list).
        /// </summary>
        MarketListIdDto ParentId { get; }

        /// <summary>
        /// Gets the collection of child lists (sub-categories) for this list, if applicable.
        /// </summary>
        /// <remarks>
        /// Generally this is only populated where a category is requested directly by ID, or where a category is requested along with
        /// a specified depth of research.
        /// </remarks>
        IList<MarketListDto> Children { get; }
    }

    /// <summary>
    /// Represents the response to editing a private market list.
    /// </summary>
    public interface IMarketListEditResponseDto
    {
        /// <summary>
        /// Gets the public identifier of the updated list.
        /// </summary>
        MarketListIdDto Id { get; }

        /// <summary>
        /// Gets the name of the list.
        /// </summary>
        string Name { get; }
    }
}
