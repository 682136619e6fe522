namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    using System;
    using Model.v001.Booking;
    using Swan.Api.Client.Lightstreamer;
    using Markets;
    using Orders;
    using LinkedOrders;
    using Subscriptions;
    using Subscriptions.Market;
    using Subscriptions.Trade;
    using Authentication;

    /// <summary>
    /// This wraps a TradeDto snapshot. Market and trade subscriptions are borrowed lazily from the
    /// shared subscription cache and returned on Dispose.
    /// </summary>
    internal class TradeClient :
        TradeDto,
        ITrade,
        IEquatable<TradeClient>
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly ISubscriptionCache _subscriptionCache;
        private readonly object _instanceLocker = new object();
        private IOrders _linkedOrders;
        private bool _isDisposed;
        private IMarketSubscription _marketSubscription;
        private ITradeSubscription _tradeSubscription;

        internal TradeClient(
            ISwanClientContext swanClientContext,
            TradeDto trade,
            ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager,
            ISubscriptionCache subscriptionCache)
            : base(trade)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _lightstreamerManager = lightstreamerManager;
            _subscriptionCache = subscriptionCache;
        }

        ~TradeClient()
        {
        }

        public IMarket Market => MarketSubscription.Market;

        /// <summary>
        /// The first read borrows a subscription keyed by MarketId. Dispose returns it only if it
        /// was borrowed.
        /// </summary>
        private IMarketSubscription MarketSubscription
        {
            get
            {
                lock (_instanceLocker)
                {
                    if (_marketSubscription == null)
                    {
                        _marketSubscription = _subscriptionCache.GetSubscription<IMarketSubscription>(MarketId);
                    }

                    return _marketSubscription;
                }
            }
        }

        /// <summary>
        /// The linked-orders client is created once and owned here. Dispose disposes it along with
        /// the trade.
        /// </summary>
        public IOrders LinkedOrders
        {
            get
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Client has been disposed");
                    }

                    if (_linkedOrders == null)
                    {
                        _linkedOrders = new LinkedOrdersClient(
                            _swanClientContext,
                            InstructionIdentifier,
                            _configuration,
                            _restAuthenticationClient,
                            _lightstreamerManager,
                            _subscriptionCache);
                    }

                    return _linkedOrders;
                }
            }
        }

        /// <summary>
        /// Attaching or detaching a handler borrows the trade subscription if it has not been
        /// borrowed already.
        /// </summary>
        public event EventHandler<TradeChangedEventArgs> TradeChanged
        {
            add
            {
                TradeSubscription.TradeChanged += value;
            }
            remove
            {
                TradeSubscription.TradeChanged -= value;
            }
        }

        public event EventHandler<TradeClosedEventArgs> TradeClosed
        {
            add
            {
                TradeSubscription.TradeClosed += value;
            }
            remove
            {
                TradeSubscription.TradeClosed -= value;
            }
        }

        public event EventHandler<TradeDisposingEventArgs> TradeDisposing;

        private void OnTradeDisposing()
        {
            TradeDisposing?.Invoke(this, new TradeDisposingEventArgs(this));
        }

        /// <summary>
        /// The subscription's Trade is set to this instance only when it is first borrowed.
        /// </summary>
        private ITradeSubscription TradeSubscription
        {
            get
            {
                lock (_instanceLocker)
                {
                    if (_tradeSubscription == null)
                    {
                        _tradeSubscription = _subscriptionCache.GetSubscription<ITradeSubscription>(InstructionIdentifier);
                        _tradeSubscription.Trade = this;
                    }

                    return _tradeSubscription;
                }
            }
        }

        /// <summary>
        /// Equality and hashing both come from TradeDto, so they stay consistent with each other.
        /// </summary>
        public bool Equals(
            TradeClient other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// TradeDisposing fires first, while every subscription is still held. Each borrowed
        /// subscription is returned once and then nulled, and repeat calls return early.
        /// </summary>
        public void Dispose()
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    return;
                }

                OnTradeDisposing();
                if (_marketSubscription != null)
                {
                    _subscriptionCache.ReturnSubscription(_marketSubscription);
                    _marketSubscription = null;
                }

                if (_linkedOrders != null)
                {
                    _linkedOrders.Dispose();
                    _linkedOrders = null;
                }

                if (_tradeSubscription != null)
                {
                    _subscriptionCache.ReturnSubscription(_tradeSubscription);
                    _tradeSubscription = null;
                }

                _isDisposed = true;
            }
        }
    }
}
