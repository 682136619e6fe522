namespace Swan.Public.Api.Trading.Client.v001.LinkedOrders
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Authentication;
    using Extensions;
    using Lightstreamer.Cache;
    using Lightstreamer.Cache.Generic;
    using Swan.Api.Client.Lightstreamer;
    using Model.v001.Booking;
    using Orders;
    using Subscriptions;

    /// <summary>
    /// Exposes the orders linked to one trade. The streaming cache is created on the first
    /// enumeration, lookup or handler add, and is released when the last handler is removed or on
    /// Dispose.
    /// </summary>
    internal class LinkedOrdersClient :
        IOrders
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly InstructionIdentifierDto _tradeInstructionIdentifier;
        private readonly object _instanceLocker = new object();
        private readonly ApiClientConfiguration _configuration;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly ISubscriptionCache _subscriptionCache;
        private LinkedOrdersLightstreamerItemCollectionCache _linkedOrdersCollectionCache;
        private EventHandler<OrdersCollectionChangedEventArgs> _ordersCollectionChanged;
        private EventHandler<OrderChangedEventArgs> _orderChanged;
        private bool _isDisposed;

        internal LinkedOrdersClient(
            ISwanClientContext swanClientContext,
            InstructionIdentifierDto tradeInstructionIdentifier,
            ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager,
            ISubscriptionCache subscriptionCache)
        {
            _swanClientContext = swanClientContext;
            _tradeInstructionIdentifier = tradeInstructionIdentifier;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _lightstreamerManager = lightstreamerManager;
            _subscriptionCache = subscriptionCache;
        }

        ~LinkedOrdersClient()
        {
        }

        /// <summary>
        /// The enumerator comes from the cache's Items. Enumeration itself runs after the lock is
        /// released.
        /// </summary>
        public IEnumerator<OrderDto> GetEnumerator()
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException("Client has been disposed");
                }

                // The cache stays null until this call, so it must run before Items is read.
                EnsureSubscribed();
                return _linkedOrdersCollectionCache.Items.GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Each successful call returns a new OrderClient over the cached order. An id absent from
        /// the cache throws OrderNotFoundException.
        /// </summary>
        public IOrder GetOrder(
            InstructionIdentifierDto id)
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException("Client has been disposed");
                }

                EnsureSubscribed();
                if (_linkedOrdersCollectionCache.TryGetItem(id, out var order))
                {
                    return new Orders.OrderClient(
                        _swanClientContext,
                        order,
                        _configuration,
                        _restAuthenticationClient,
                        _subscriptionCache);
                }
                else
                {
                    throw new OrderNotFoundException("Order not found and may have been cancelled", id);
                }
            }
        }

        public event EventHandler<OrdersCollectionChangedEventArgs> OrdersCollectionChanged
        {
            add
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Client has been disposed");
                    }

                    EnsureSubscribed();
                    _ordersCollectionChanged += value;
                }
            }
            // There is no disposed check here, so handlers can still be detached after Dispose.
            // EnsureUnsubscribed then finds the cache already null.
            remove
            {
                lock (_instanceLocker)
                {
                    _ordersCollectionChanged -= value;
                    CheckUnsubscribe();
                }
            }
        }

        public event EventHandler<OrderChangedEventArgs> OrderChanged
        {
            add
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Client has been disposed");
                    }

                    EnsureSubscribed();
                    _orderChanged += value;
                }
            }
            remove
            {
                lock (_instanceLocker)
                {
                    _orderChanged -= value;
                    CheckUnsubscribe();
                }
            }
        }

        private void OnOrderChanged(
            OrderChangedEventArgs eventArgs)
        {
            _orderChanged?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// The cache is built only once per subscribe cycle. After EnsureUnsubscribed nulls it, the
        /// next call builds a fresh cache with a new subscription.
        /// </summary>
        private void EnsureSubscribed()
        {
            if (_linkedOrdersCollectionCache == null)
            {
                // The trade's SurrogateId is appended to the trades base URI. For SurrogateId 42
                // the path ends in "/42/Orders".
                var uri = new Uri($"{_configuration.TradesClientConfiguration.BaseUri}/{_tradeInstructionIdentifier.SurrogateId}/Orders");
                _linkedOrdersCollectionCache = new LinkedOrdersLightstreamerItemCollectionCache(
                    _swanClientContext,
                    _restAuthenticationClient,
                    _lightstreamerManager,
                    uri,
                    _tradeInstructionIdentifier.SurrogateId,
                    _configuration.ClientSettings.CollectionMaxItemUpdatesPerSecond);
                _linkedOrdersCollectionCache.CollectionChanged += OnOrderCollectionCacheChanged;
            }
        }

        /// <summary>
        /// Update actions are raised through OrderChanged. Every other action is raised through
        /// OrdersCollectionChanged after mapping with ToCollectionAction. Handlers run on the
        /// cache's event thread without _instanceLocker held.
        /// </summary>
        private void OnOrderCollectionCacheChanged(
            object sender,
            ItemCollectionChangedEventArgs<OrderDto> itemCollectionChangedEventArgs)
        {
            var order = itemCollectionChangedEventArgs.Item;
            if (itemCollectionChangedEventArgs.Action == ItemCollectionAction.Update)
            {
                var orderChangedEventArgs = new OrderChangedEventArgs(
                    order);
                OnOrderChanged(orderChangedEventArgs);
            }
            else
            {
                var orderCollectionChangedEventArgs = new OrdersCollectionChangedEventArgs(
                    itemCollectionChangedEventArgs.Item,
                    itemCollectionChangedEventArgs.Action.ToCollectionAction());
                _ordersCollectionChanged?.Invoke(this, orderCollectionChangedEventArgs);
            }
        }

        /// <summary>
        /// The cache is torn down only when neither event has any handler left.
        /// </summary>
        private void CheckUnsubscribe()
        {
            if (_ordersCollectionChanged == null && _orderChanged == null)
            {
                EnsureUnsubscribed();
            }
        }

        private void EnsureUnsubscribed()
        {
            if (_linkedOrdersCollectionCache != null)
            {
                // The handler is detached before Dispose so that nothing the cache raises while
                // disposing reaches this client.
                _linkedOrdersCollectionCache.CollectionChanged -= OnOrderCollectionCacheChanged;
                _linkedOrdersCollectionCache.Dispose();
                _linkedOrdersCollectionCache = null;

            }
        }

        public event EventHandler<OrdersDisposingEventArgs> OrdersDisposing;

        private void OnOrdersDisposing()
        {
            OrdersDisposing?.Invoke(this, new OrdersDisposingEventArgs(this));
        }

        /// <summary>
        /// OrdersDisposing fires before the cache is released, so its handlers still see a live
        /// subscription. They run inside the lock. Later calls return immediately.
        /// </summary>
        public void Dispose()
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    return;
                }

                OnOrdersDisposing();
                EnsureUnsubscribed();
                _isDisposed = true;
            }
        }
    }
}
