namespace Swan.Public.Api.Trading.Client.v001.Markets
{
    using System;

    using Swan.Public.Api.Trading.Client.v001.Subscriptions.Market;

    internal partial class MarketClient : IDisposable, IEquatable<MarketClient>
    {
        private bool _isDisposed;

        ~MarketClient()
        {
        }

        public event EventHandler<MarketDisposingEventArgs> MarketDisposing;

        private void OnMarketDisposing()
        {
            // The handler is copied first, so an unsubscribe between the null check and the call
            // cannot cause a null invocation.
            var eventHandler = this.MarketDisposing;

            if (eventHandler != null)
                eventHandler(this, new MarketDisposingEventArgs(this));
        }

        #region Equals

        public bool Equals(MarketClient other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion Equals

        /// <summary>
        /// Dispose is idempotent under _instanceLocker. Listeners are told before the subscription
        /// goes back to the cache.
        /// </summary>
        public void Dispose()
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                    return;

                OnMarketDisposing();

                if (_marketSubscription != null)
                {
                    _subscriptionCache.ReturnSubscription<IMarketSubscription>(_marketSubscription);
                    _marketSubscription = null;
                }

                _isDisposed = true;
            }
        }
    }
}
