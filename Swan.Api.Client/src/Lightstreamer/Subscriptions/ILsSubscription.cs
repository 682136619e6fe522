namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    /// <summary>
    /// Interface for generic (typed) subscription 
    /// </summary>
    internal interface ILsSubscription
    {
        /// <summary>
        /// Subscribe to the underlying lightstreamer subscription
        /// </summary>
        void Subscribe();
        
        /// <summary>
        /// Unsubscribe from the underlying lightstreamer subscription
        /// </summary>
        void Unsubscribe();
    }
}
