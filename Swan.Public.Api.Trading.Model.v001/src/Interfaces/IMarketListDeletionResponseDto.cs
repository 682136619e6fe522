namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents the response to deleting a market list.
    /// </summary>
    public interface IMarketListDeletionResponseDto
    {
        /// <summary>
        /// Gets the public (API) identifier of the deleted list.
        /// </summary>
        MarketListIdDto Id { get; }
    }
}
