namespace Swan.Public.Api.Trading.Client.v001.Subscriptions
{
    using System;

    /// <summary>
    /// Provides a reference counter for a subscription.
    /// </summary>
    internal class SubscriptionReferenceCounter : IDisposable
    {
        /// <summary>
        /// Nothing in this class changes ReferenceCount. Its value is left entirely to callers.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="SubscriptionReferenceCounter"/> class.
        /// </summary>
        /// <param name="subscription">subscription object that this referecnce counter is based on</param>
        public SubscriptionReferenceCounter(ISubscription subscription)
        {
            Subscription = subscription;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="SubscriptionReferenceCounter"/> class.
        /// </summary>
        ~SubscriptionReferenceCounter()
        {
        }

        /// <summary>
        /// Gets the subscription object that this referecnce counter is based on.
        /// </summary>
        public ISubscription Subscription { get; private set; }

        /// <summary>
        /// Gets or sets the reference count.
        /// </summary>
        public int ReferenceCount { get; set; }

        /// <summary>
        /// Relases the resources used by this class.
        /// </summary>
        public void Dispose()
        {
            // Disposing twice disposes the wrapped subscription only once.
            if (_isDisposed)
            {
                return;
            }

            // This ends the shared subscription for every user counted by ReferenceCount, not only
            // the caller.
            Subscription.Dispose();

            _isDisposed = true;
        }
    }
}
