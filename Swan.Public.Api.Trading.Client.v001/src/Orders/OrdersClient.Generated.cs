using System;
using System.Collections;
using System.Collections.Generic;
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Extensions;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
#pragma warning disable 1591
    // ReSharper disable CheckNamespace, RedundantNameQualifier,
    // ReSharper disable RedundantOverridenMember, UseNameofExpression, DoNotCallOverridableMethodsInConstructor
    internal class OrdersClient : IOrders, IEnumerable<OrderDto>, IDisposable
    {
#pragma warning restore 1591
        /// <summary>
        /// One orders collection cache is created on first enumeration, lookup or handler add. It
        /// is shared by both events and released when both handler lists are empty or on Dispose.
        /// </summary>
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly ISubscriptionCache _subscriptionCache;

        private OrdersLightstreamerItemCollectionCache _ordersCollectionCache;
        private EventHandler<OrdersCollectionChangedEventArgs> _ordersCollectionChanged;
        private EventHandler<OrderChangedEventArgs> _orderChanged;
        private bool _isDisposed;

        private readonly object _instanceLocker = new object();

        internal OrdersClient(
            ISwanClientContext swanClientContext,
            ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager,
            ISubscriptionCache subscriptionCache
            )
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _lightstreamerManager = lightstreamerManager;
            _subscriptionCache = subscriptionCache;
        }


        ~OrdersClient()
        {
        }

        /// <summary>
        /// Enumerator of all OrderDto types.  Returns a Copy of all orders at the time of enumeration.
        /// </summary>
        public IEnumerator<OrderDto> GetEnumerator()
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException("Client has been disposed");
                }
                
                // When no handlers are attached, the cache opened here stays alive until Dispose.
                // Only removing a handler or calling Dispose releases it.
                EnsureSubscribed();
                return _ordersCollectionCache.Items.GetEnumerator();
            }
        }
        
        /// <summary>
        /// Enumerator of all OrderDto types.  Returns a Copy of all orders at the time of enumeration.
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns the OrderClient for the specified InstructionIdentifier.  Returns an exception if the InstructionIdentifier couldn't be found.
        /// </summary>
        public IOrder GetOrder(InstructionIdentifierDto id)
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException("Client has been disposed");
                }
                
                EnsureSubscribed();
                OrderDto order;
                if (_ordersCollectionCache.TryGetItem(id, out order))
                {
                    // Each call builds a new OrderClient, and each one takes its own subscription
                    // references. The caller has to dispose every returned order so those
                    // references go back to the cache.
                    return new OrderClient(_swanClientContext, order, _configuration,_restAuthenticationClient,_subscriptionCache);
                }

                // The lookup only searches the live cache. An order that is no longer in the feed
                // is reported through this exception, not by returning null.
                throw new OrderNotFoundException("Order not found and may have been cancelled", id);
            }
        }

        /// <summary>
        /// Event that is raised with a copy of the entire collection of OrderDto types that raises an event when individual items within the collection changes.
        /// </summary>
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
            remove
            {
                lock (_instanceLocker)
                {
                    // Removing a handler does not check _isDisposed. After Dispose the cache is
                    // already null, so CheckUnsubscribe has nothing to release.
                    _ordersCollectionChanged -= value;
                    CheckUnsubscribe();
                }
            }
        }

        /// <summary>
        /// Event that is raised with a copy of an individual OrderDto types that changes.
        /// </summary>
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

        private void OnOrderChanged(OrderChangedEventArgs eventArgs)
        {
            if (_orderChanged != null)
            {
                _orderChanged(this, eventArgs);
            }
        }

        private void EnsureSubscribed()
        {
            if (_ordersCollectionCache == null)
            {
                // The URI is built from the string form of the configured base URI.
                var ordersUri = new Uri(string.Format("{0}", _configuration.OrdersClientConfiguration.BaseUri));
                // The trading account id is read when the subscription is made. The update rate is
                // capped by CollectionMaxItemUpdatesPerSecond.
                _ordersCollectionCache = new OrdersLightstreamerItemCollectionCache(_swanClientContext, _restAuthenticationClient, _lightstreamerManager, ordersUri, _restAuthenticationClient.TradingAccount.Id, _configuration.ClientSettings.CollectionMaxItemUpdatesPerSecond);
                _ordersCollectionCache.CollectionChanged += OnOrdersCollectionCacheChanged;
            }
        }

        private void OnOrdersCollectionCacheChanged(object sender, ItemCollectionChangedEventArgs<OrderDto> itemCollectionChangedEventArgs)
        {
            var order = itemCollectionChangedEventArgs.Item;
            // Update actions go only to OrderChanged. Every other action goes only to
            // OrdersCollectionChanged, mapped through ToCollectionAction.
            if (itemCollectionChangedEventArgs.Action == ItemCollectionAction.Update)
            {
                var orderChangedEventArgs = new OrderChangedEventArgs(order);
                OnOrderChanged(orderChangedEventArgs);
            }
            else
            {
                var orderCollectionEventArgs = new OrdersCollectionChangedEventArgs(itemCollectionChangedEventArgs.Item, itemCollectionChangedEventArgs.Action.ToCollectionAction());
                if (_ordersCollectionChanged != null)
                {
                    _ordersCollectionChanged(this, orderCollectionEventArgs);
                }

            }
        }

        private void CheckUnsubscribe()
        {
            // Both events are fed by the one cache, so it is released only when neither event has
            // a handler left.
            if (_ordersCollectionChanged == null && _orderChanged == null)
            {
                EnsureUnsubscribed();
            }
        }

        private void EnsureUnsubscribed()
        {
            if (_ordersCollectionCache != null)
            {
                // The handler is detached before the cache is disposed, so the released cache
                // sends no further callbacks to this client.
                _ordersCollectionCache.CollectionChanged -= OnOrdersCollectionCacheChanged;
                _ordersCollectionCache.Dispose();
                // Setting the field to null lets a later EnsureSubscribed create a fresh cache.
                _ordersCollectionCache = null;
            }

        }

        /// <summary>
        /// Event raised just before this OrdersClient is disposed.
        /// </summary>
        public event EventHandler<OrdersDisposingEventArgs> OrdersDisposing;

        private void OnOrdersDisposing()
        {
            var handler = OrdersDisposing;
            if (handler != null)
            {
                handler(this, new OrdersDisposingEventArgs(this));
            }
        }

        /// <summary>
        /// Raises OrdersDisposing and releases the orders collection cache.
        /// </summary>
        public void Dispose()
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    return;
                }

                // Handlers run while the cache is still subscribed and before the client is marked
                // disposed.
                OnOrdersDisposing();
                EnsureUnsubscribed();
                _isDisposed = true;
            }
        }
    }
}
