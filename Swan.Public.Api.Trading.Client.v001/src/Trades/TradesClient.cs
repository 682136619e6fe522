using System;
using System.Collections.Generic;
using System.Linq;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Extensions;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Api.Client.Lightstreamer;

namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    /// <summary>
    /// Represents a client that allows access to trades data.
    /// </summary>
    internal class TradesClient : ITrades
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly ISubscriptionCache _subscriptionCache;
        private readonly object _instanceLocker = new object();

        private TradesLightstreamerItemCollectionCache _tradesCollectionCache;

        private EventHandler<TradesCollectionChangedEventArgs> _tradesCollectionChanged;
        private EventHandler<TradeChangedEventArgs>            _tradeChanged;

        private bool _isDisposed;

        #region constructor

        internal TradesClient(
            ISwanClientContext swanClientContext,
            ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager,
            ISubscriptionCache subscriptionCache)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _lightstreamerManager = lightstreamerManager;
            _subscriptionCache = subscriptionCache;
        }

        /// <summary>
        /// Destructor - automatically called by .NET when instance is garbage collected.
        /// </summary>
        ~TradesClient()
        {
            // We want to actively dispose TradesClient, due to linger listener event handlers
            // e.g. from _swanClientContext
        }

        #endregion

        #region ITrades implementation

        /// <summary>
        /// Returns a trade by ID.
        /// </summary>
        public ITrade GetTrade(InstructionIdentifierDto id)
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                    throw new ObjectDisposedException("Client has been disposed");

                EnsureSubscribed();

                // A missing id throws rather than returning null.
                if (!_tradesCollectionCache.TryGetItem(id, out TradeDto trade))
                    throw new TradeNotFoundException("Trade not found and may have been closed", id);

                // A new TradeClient is built on every call from the trade as it stood at lookup.
                return new TradeClient(_swanClientContext,
                                       trade,
                                       _configuration,
                                       _restAuthenticationClient,
                                       _lightstreamerManager,
                                       _subscriptionCache);
            }
        }

        /// <summary>
        /// Returns an enumerator for the trades collection.
        /// </summary>
        public IEnumerator<TradeDto> GetEnumerator()
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                    throw new ObjectDisposedException("Client has been disposed");

                EnsureSubscribed();
                // Only obtaining the enumerator is done under the lock. Iteration happens after
                // the lock is released.
                return _tradesCollectionCache.Items.GetEnumerator();
            }
        }

        /// <summary>
        /// Returns an enumerator for the trades collection.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Raised when a collection of trades has changed.
        /// </summary>
        public event EventHandler<TradesCollectionChangedEventArgs> TradesCollectionChanged
        {
            add
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                        throw new ObjectDisposedException("Client has been disposed");

                    // Subscribe before attaching so the handler is registered against an existing
                    // cache.
                    EnsureSubscribed();
                    _tradesCollectionChanged += value;
                }
            }
            remove
            {
                lock (_instanceLocker)
                {
                    _tradesCollectionChanged -= value;
                    // This runs even when the removed handler was never added. It may therefore
                    // drop a cache created by GetTrade or enumeration.
                    CheckUnsubscribe();
                }
            }
        }

        /// <summary>
        /// Raised when an individual trade has changed.
        /// </summary>
        public event EventHandler<TradeChangedEventArgs> TradeChanged
        {
            add
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                        throw new ObjectDisposedException("Client has been disposed");

                    EnsureSubscribed();
                    _tradeChanged += value;
                }
            }
            remove
            {
                lock (_instanceLocker)
                {
                    _tradeChanged -= value;
                    CheckUnsubscribe();
                }
            }
        }

        private void OnTradeChanged(TradeChangedEventArgs eventArgs)
        {
            // Copy to a local so a concurrent remove between the null check and the call cannot
            // leave a null delegate.
            var handler = _tradeChanged;
            handler?.Invoke(this, eventArgs);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Callers must hold _instanceLocker. The cache is created once and reused until
        /// EnsureUnsubscribed clears it.
        /// </summary>
        private void EnsureSubscribed()
        {
            // Subscribe if we haven't already
            if (_tradesCollectionCache == null)
            {
                var tradesAddress = new Uri(_configuration.TradesClientConfiguration.BaseUri + "");

                // The cache is tied to the trading account id read at this moment. A later change
                // of account is not picked up until the cache is rebuilt.
                _tradesCollectionCache = new TradesLightstreamerItemCollectionCache(_swanClientContext,
                                                                          _restAuthenticationClient,
                                                                          _lightstreamerManager,
                                                                          tradesAddress,
                                                                          _restAuthenticationClient.TradingAccount.Id,
                                                                          _configuration.ClientSettings.CollectionMaxItemUpdatesPerSecond);

                _tradesCollectionCache.CollectionChanged += OnTradesCollectionCacheChanged;
            }
        }

        private void OnTradesCollectionCacheChanged(object sender, ItemCollectionChangedEventArgs<TradeDto> itemCollectionChangedEventArgs)
        {
            TradeDto item = itemCollectionChangedEventArgs.Item;

            // We're relying on the cache to give us the updated item.
            // We don't separately keep the individual trade clients up to date
            // but we could if we were more worried about public API slickness,
            // at the expense of more code and bug risk to both clients.
            if (itemCollectionChangedEventArgs.Action == ItemCollectionAction.Update)
            {
                // TradeChanged
                var tradeChanged = new TradeChangedEventArgs(item);
                OnTradeChanged(tradeChanged);
                return;
            }

            // CollectionChanged
            var eventArgs = new TradesCollectionChangedEventArgs(item, itemCollectionChangedEventArgs.Action.ToCollectionAction());
            // Local copy for the same reason as in OnTradeChanged. Handlers run on the cache's
            // thread, without _instanceLocker.
            var handler = _tradesCollectionChanged;
            handler?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Callers must hold _instanceLocker. The cache is only dropped once both events have no
        /// handlers. A cache created by GetTrade or enumeration alone is therefore kept until a
        /// handler is removed or the client is disposed.
        /// </summary>
        private void CheckUnsubscribe()
        {
            // Are there any subscribers left?
            if (_tradesCollectionChanged == null &&
                _tradeChanged == null)
            {
                EnsureUnsubscribed();
            }
        }

        private void EnsureUnsubscribed()
        {
            if (_tradesCollectionCache != null)
            {
                // Detach before disposing so that no further cache notifications reach this client
                // once the cache is dropped.
                _tradesCollectionCache.CollectionChanged -= OnTradesCollectionCacheChanged;
                _tradesCollectionCache.Dispose();
                // Clearing the field lets the next EnsureSubscribed call build a fresh cache and
                // subscription.
                _tradesCollectionCache = null;
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Raised before this instance has disposed
        /// </summary>
        public event EventHandler<TradesDisposingEventArgs> TradesDisposing;

        private void OnTradesDisposing()
        {
            var handler = TradesDisposing;
            handler?.Invoke(this, new TradesDisposingEventArgs(this));
        }

        /// <summary>
        /// Disposes the client
        /// </summary>
        /// <remarks>
        /// If you have handled events from the ITrades instance we
        /// recommend you call this function when you have finished with
        /// the instance so as not to leak resources.
        /// </remarks>
        public void Dispose()
        {
            lock (_instanceLocker)
            {
                // Repeated Dispose calls do nothing, so TradesDisposing fires at most once.
                if (_isDisposed) return;

                // Raised before unsubscribing and while holding the lock. Handlers still see a
                // live client, and they run under _instanceLocker.
                OnTradesDisposing();

                // Stop the lightstreamer collection subscription
                EnsureUnsubscribed();

                // From here on, adding handlers, GetTrade and enumeration throw. Removing handlers
                // is still allowed and finds no cache to release.
                _isDisposed = true;
            }
        }

        #endregion
    }
}
