namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents the public identifier of a list.
    /// </summary>
    public interface IMarketListIdDto
    {
        /// <summary>
        /// Gets the type of list.
        /// </summary>
        MarketListType Type { get; }

        /// <summary>
        /// Gets the internal (system) identifier of the list.
        /// </summary>
        int Id { get; }
    }
}
