namespace Swan.Public.Api.Trading.Client.v001.Subscriptions
{
    /// <summary>
    /// An interface for Subscription Factories.
    /// </summary>
    internal interface ISubscriptionFactory
    {
        #region Methods

        /// <summary>
        /// Creates a Subscription.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>A new Subscription.</returns>
        ISubscription Create(object key);

        #endregion Methods
    }
}
