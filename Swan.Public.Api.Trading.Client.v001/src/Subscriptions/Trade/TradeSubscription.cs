namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.Trade
{
    using System;

    using Swan.Api.Client.Lightstreamer;
    using Swan.Public.Api.Trading.Client.v001.Authentication;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
    using Swan.Public.Api.Trading.Client.v001.Trades;
    using Swan.Public.Api.Trading.Model.v001.Booking;

    /// <summary>
    /// Provides updates on a trade identified by its <see cref="InstructionIdentifierDto"/>.
    /// </summary>
    internal class TradeSubscription : ITradeSubscription
    {
        /// <summary>
        /// All mutable state is guarded by _instanceLocker. The stream cache opens on the first
        /// handler added or the first read of Trade. It closes when the last handler of both events
        /// is removed, or on Dispose.
        /// </summary>
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly ISubscriptionCache _subscriptionCache;
        private readonly InstructionIdentifierDto _tradeId;
        private readonly object _instanceLocker = new object();

        /// <summary>
        /// Null before the first subscription and again after unsubscribing. While it is non-null,
        /// OnCollectionChanged is attached to it.
        /// </summary>
        private TradeLightstreamerItemCollectionCache _tradeItemCollectionCache;
        private bool _isDisposed;
        private TradeClient _tradeClient;
        private EventHandler<TradeChangedEventArgs> _tradeChanged;
        private EventHandler<TradeClosedEventArgs> _tradeClosed;

        /// <summary>
        /// Initializes a new instance of the <see cref="TradeSubscription"/> class.
        /// </summary>
        /// <param name="swanClientContext">see <see cref="ISwanClientContext"/></param>
        /// <param name="configuration">see <see cref="ApiClientConfiguration"/></param>
        /// <param name="restAuthenticationClient">see <see cref="IRestAuthenticationClient"/></param>
        /// <param name="lightstreamerManager">see <see cref="ILightstreamerManager"/></param>
        /// <param name="subscriptionCache">see <see cref="ISubscriptionCache"/></param>
        /// <param name="tradeId">instruction identfier for trade</param>
        public TradeSubscription(
            ISwanClientContext swanClientContext,
            ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager,
            ISubscriptionCache subscriptionCache,
            InstructionIdentifierDto tradeId)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _lightstreamerManager = lightstreamerManager;
            _subscriptionCache = subscriptionCache;
            _tradeId = tradeId;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="TradeSubscription"/> class.
        /// </summary>
        ~TradeSubscription()
        {
        }

        /// <summary>
        /// Gets the key used to perform a caching operation.
        /// </summary>
        public object Key => _tradeId;

        /// <summary>
        /// Gets the subscribed trade.
        /// </summary>
        public ITrade Trade
        {
            get
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Subscription has been disposed");
                    }

                    // The client is built once from the cached trade. Later updates are applied to
                    // that same instance.
                    if (_tradeClient == null)
                    {
                        EnsureSubscribed();

                        // The cache can hold items and still lack this identifier. That case is
                        // reported as not found too.
                        if (_tradeItemCollectionCache.TryGetItem(_tradeId, out TradeDto tradeDto))
                        {
                            _tradeClient = new TradeClient(
                                _swanClientContext,
                                tradeDto,
                                _configuration,
                                _restAuthenticationClient,
                                _lightstreamerManager,
                                _subscriptionCache);
                        }
                        else
                        {
                            throw GetTradeNotFoundException();
                        }
                    }

                    return _tradeClient;
                }
            }

            // Only a TradeClient is kept. Any other ITrade sets the field to null, so the next
            // read rebuilds it from the cache.
            set
            {
                _tradeClient = value as TradeClient;
            }
        }

        /// <summary>
        /// Raised when the <see cref="Trade"/> has changed.
        /// </summary>
        public event EventHandler<TradeChangedEventArgs> TradeChanged
        {
            add
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Subscription has been disposed");
                    }

                    // Subscribing first means a not-found failure throws before the handler is
                    // registered.
                    EnsureSubscribed();

                    _tradeChanged += value;
                }
            }

            remove
            {
                lock (_instanceLocker)
                {
                    _tradeChanged -= value;
                    // The stream stays open while either event still has a handler.
                    CheckUnsubscribe();
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="TradeChanged"/> event.
        /// </summary>
        /// <param name="eventArgs"><see cref="TradeChangedEventArgs"/></param>
        public void OnTradeChanged(TradeChangedEventArgs eventArgs)
        {
            // Handlers run under the same lock as removal. Once a remove call returns, that
            // handler is not called again.
            lock (_instanceLocker)
            {
                _tradeChanged?.Invoke(this, eventArgs);
            }
        }

        /// <summary>
        /// Raised when the <see cref="Trade"/> has closed.
        /// </summary>
        public event EventHandler<TradeClosedEventArgs> TradeClosed
        {
            add
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Subscription has been disposed");
                    }

                    EnsureSubscribed();

                    _tradeClosed += value;
                }
            }

            remove
            {
                lock (_instanceLocker)
                {
                    _tradeClosed -= value;
                    CheckUnsubscribe();
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="TradeClosed"/> event.
        /// </summary>
        /// <param name="eventArgs"><see cref="TradeClosedEventArgs"/></param>
        public void OnTradeClosed(TradeClosedEventArgs eventArgs)
        {
            lock (_instanceLocker)
            {
                _tradeClosed?.Invoke(this, eventArgs);
            }
        }

        private void EnsureSubscribed()
        {
            // Repeated calls share one open stream.
            if (_tradeItemCollectionCache != null)
            {
                return;
            }

            // The surrogate id is appended as a path segment. A BaseUri ending in /trades with
            // SurrogateId 7 gives a uri ending in /trades/7.
            var tradeUri = new Uri($"{_configuration.TradesClientConfiguration.BaseUri}/{_tradeId.SurrogateId}");

            // Built in a local so that a not-found result leaves the field null and a later call
            // retries. Updates are capped at IndividualMaxItemUpdatesPerSecond.
            var tradeItemCollectionCache = new TradeLightstreamerItemCollectionCache(
                _swanClientContext,
                _restAuthenticationClient,
                _lightstreamerManager,
                tradeUri,
                _tradeId.SurrogateId,
                _configuration.ClientSettings.IndividualMaxItemUpdatesPerSecond);

            // No items means the server returned nothing for this trade, so the cache is not
            // stored.
            if (tradeItemCollectionCache.Items.Count == 0)
            {
                tradeItemCollectionCache.Dispose();
                throw GetTradeNotFoundException();
            }

            _tradeItemCollectionCache = tradeItemCollectionCache;
            // Attached only after the field is set, so EnsureUnsubscribed detaches it from the
            // same instance.
            _tradeItemCollectionCache.CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, ItemCollectionChangedEventArgs<TradeDto> eventArgs)
        {
            TradeDto item = eventArgs.Item;

            if (eventArgs.Action == ItemCollectionAction.Update)
            {
                HandleCollectionItemUpdate(item);
                return;
            }

            // The final state is sent as a change before TradeClosed is raised. Other actions are
            // ignored.
            if (eventArgs.Action == ItemCollectionAction.Remove)
            {
                HandleCollectionItemUpdate(item);
                HandleCollectionItemRemoval(item);
            }
        }

        private void HandleCollectionItemUpdate(TradeDto trade)
        {
            // Null until Trade has been read. Until then, only listeners are notified.
            _tradeClient?.Update(trade);

            var eventArgs = new TradeChangedEventArgs(trade);

            OnTradeChanged(eventArgs);
        }

        private void HandleCollectionItemRemoval(TradeDto trade)
        {
            var eventArgs = new TradeClosedEventArgs(trade);

            OnTradeClosed(eventArgs);
        }

        private TradeNotFoundException GetTradeNotFoundException() => new TradeNotFoundException(
            "Trade not found and may have been closed",
            _tradeId);

        /// <summary>
        /// Called from the remove accessors while the lock is held.
        /// </summary>
        private void CheckUnsubscribe()
        {
            if (_tradeChanged == null && _tradeClosed == null)
            {
                EnsureUnsubscribed();
            }
        }

        /// <summary>
        /// Ensures that the trade subscription is closed down.
        /// </summary>
        private void EnsureUnsubscribed()
        {
            if (_tradeItemCollectionCache != null)
            {
                // Detached before disposing so no late update reaches this instance.
                _tradeItemCollectionCache.CollectionChanged -= OnCollectionChanged;

                _tradeItemCollectionCache.Dispose();
                _tradeItemCollectionCache = null;
            }
        }

        /// <summary>
        /// Disposes the resources used by this class.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing. Afterwards, adding handlers or reading Trade throws
            // ObjectDisposedException.
            if (_isDisposed)
            {
                return;
            }

            EnsureUnsubscribed();

            _isDisposed = true;
        }
    }
}
