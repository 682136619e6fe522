namespace Swan.Api.Client.Lightstreamer.Client
{
    /// <summary>
    /// Internal service for creating ILsClients
    /// </summary>
    internal interface ILsClientFactory
    {
        /// <summary>
        /// Get an ILsClient
        /// </summary>
        /// <returns></returns>
        ILsClient Get();
    }
}
