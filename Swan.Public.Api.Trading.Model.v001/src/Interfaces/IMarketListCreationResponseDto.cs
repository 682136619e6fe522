namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents the response to creating a private market list.
    /// </summary>
    public interface IMarketListCreationResponseDto
    {
        /// <summary>
        /// Gets the public identifier of the new list.
        /// </summary>
        MarketListIdDto Id { get; }

        /// <summary>
        /// Gets the name of the new list.
        /// </summary>
        string Name { get; }
    }
}
