namespace Swan.Public.Api.Trading.Client.v001.Subscriptions
{
    using System;

    /// <summary>
    /// An interface for Subscription Caches.
    /// </summary>
    internal interface ISubscriptionCache : IDisposable
    {
        #region Methods

        /// <summary>
        /// Gets a Subscription from the Cache.
        /// </summary>
        /// <typeparam name="T">The Type of Subscription.</typeparam>
        /// <param name="key">The key.</param>
        /// <returns>The Subscription.</returns>
        T GetSubscription<T>(object key) where T : ISubscription;

        /// <summary>
        /// Returns a Subscription to the Cache.
        /// </summary>
        /// <typeparam name="T">The Type of Subscription.</typeparam>
        /// <param name="subscription">The Subscription to return.</param>
        void ReturnSubscription<T>(T subscription) where T : ISubscription;

        #endregion Methods
    }
}
