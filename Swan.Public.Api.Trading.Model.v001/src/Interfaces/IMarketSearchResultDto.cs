namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a summary of a single market matching search criteria.
    /// </summary>
    public interface IMarketSearchResultDto
    {
        /// <summary>
        /// Gets the market unique ID.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the market name.
        /// </summary>
        string Name { get; }
    }
}
