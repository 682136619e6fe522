namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    /// <summary>
    /// Factory for creating LsHandyTableListeners
    /// </summary>
    internal interface ILsHandyTableListenerFactory
    {
        /// <summary>
        /// Get an ILsHandyTableListener 
        /// </summary>
        /// <returns>An ILsHandyTableListener object</returns>
        ILsHandyTableListener Get();
    }
}
