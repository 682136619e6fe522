namespace Swan.Public.Api.Trading.Client.v001.Subscriptions
{
    using System;

    /// <summary>
    /// A Subscription.
    /// </summary>
    internal interface ISubscription : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the Key.
        /// </summary>
        /// <value>
        /// The Key.
        /// </value>
        object Key { get; }

        #endregion Properties
    }
}
