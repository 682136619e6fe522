namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.Order
{
    using System;

    using Swan.Api.Client.Lightstreamer;
    using Swan.Public.Api.Trading.Client.v001.Authentication;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
    using Swan.Public.Api.Trading.Client.v001.Orders;
    using Swan.Public.Api.Trading.Model.v001.Booking;

    /// <summary>
    /// Provides updates on an order identified by its <see cref="InstructionIdentifierDto"/>.
    /// </summary>
    internal class OrderSubscription : IOrderSubscription
    {
        /// <summary>
        /// All mutable state is guarded by _instanceLocker. The stream cache opens on the first
        /// handler added or the first read of Order. It closes when the last handler of both events
        /// is removed, or on Dispose.
        /// </summary>
        private readonly ISwanClientContext _swanClientContext;
        protected readonly ApiClientConfiguration Configuration;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly ISubscriptionCache _subscriptionCache;
        private readonly InstructionIdentifierDto _orderId;
        private readonly object _instanceLocker = new object();

        /// <summary>
        /// Null before the first subscription and again after unsubscribing. While it is non-null,
        /// OnCollectionChanged is attached to it.
        /// </summary>
        private OrderLightstreamerItemCollectionCache _orderItemCollectionCache;
        private bool _isDisposed;
        private OrderClient _orderClient;
        private EventHandler<OrderChangedEventArgs> _orderChanged;
        private EventHandler<OrderClosedEventArgs> _orderClosed;

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderSubscription"/> class.
        /// </summary>
        /// <param name="swanClientContext">see <see cref="ISwanClientContext"/></param>
        /// <param name="configuration">see <see cref="ApiClientConfiguration"/></param>
        /// <param name="restAuthenticationClient">see <see cref="IRestAuthenticationClient"/></param>
        /// <param name="lightstreamerManager">see <see cref="ILightstreamerManager"/></param>
        /// <param name="subscriptionCache">see <see cref="ISubscriptionCache"/></param>
        /// <param name="orderId">instruction identifier for order</param>
        public OrderSubscription(
            ISwanClientContext swanClientContext,
            ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager,
            ISubscriptionCache subscriptionCache,
            InstructionIdentifierDto orderId)
        {
            _swanClientContext = swanClientContext;
            Configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _lightstreamerManager = lightstreamerManager;
            _subscriptionCache = subscriptionCache;
            _orderId = orderId;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="OrderSubscription"/> class.
        /// </summary>
        ~OrderSubscription()
        {
        }

        /// <summary>
        /// Gets the key used to perform a caching operation.
        /// </summary>
        public virtual object Key => _orderId;

        /// <summary>
        /// Gets the subscribed order.
        /// </summary>
        public IOrder Order
        {
            get
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Subscription has been disposed");
                    }

                    // The client is built once from the cached order. Later updates are applied to
                    // that same instance, so repeated reads return one object.
                    if (_orderClient == null)
                    {
                        EnsureSubscribed();

                        // The cache can hold items and still lack this identifier. That case is
                        // reported as not found as well.
                        if (_orderItemCollectionCache.TryGetItem(_orderId, out OrderDto orderDto))
                        {
                            _orderClient = new OrderClient(
                                _swanClientContext,
                                orderDto,
                                Configuration,
                                _restAuthenticationClient,
                                _subscriptionCache);
                        }
                        else
                        {
                            throw GetOrderNotFoundException();
                        }
                    }

                    return _orderClient;
                }
            }

            // Only an OrderClient is kept. Any other IOrder sets the field to null, so the next
            // read rebuilds the client from the cache.
            set
            {
                _orderClient = value as OrderClient;
            }
        }

        /// <summary>
        /// Raised when the <see cref="Order"/> has changed.
        /// </summary>
        public event EventHandler<OrderChangedEventArgs> OrderChanged
        {
            add
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Subscription has been disposed");
                    }

                    // Subscribing before the handler is added means a not-found failure throws and
                    // leaves the handler unregistered.
                    EnsureSubscribed();

                    _orderChanged += value;
                }
            }

            remove
            {
                lock (_instanceLocker)
                {
                    _orderChanged -= value;
                    // The stream is released only when neither event has a handler left. Removing
                    // all OrderChanged handlers keeps it open for OrderClosed listeners.
                    CheckUnsubscribe();
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="OrderChanged"/> event.
        /// </summary>
        /// <param name="eventArgs"><see cref="OrderChangedEventArgs"/></param>
        public void OnOrderChanged(OrderChangedEventArgs eventArgs)
        {
            // Handlers are invoked under the same lock as removal. Once a remove call returns,
            // that handler is not called again.
            lock (_instanceLocker)
            {
                _orderChanged?.Invoke(this, eventArgs);
            }
        }

        /// <summary>
        /// Raised when the <see cref="Order"/> has closed.
        /// </summary>
        public event EventHandler<OrderClosedEventArgs> OrderClosed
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

                    _orderClosed += value;
                }
            }

            remove
            {
                lock (_instanceLocker)
                {
                    _orderClosed -= value;
                    CheckUnsubscribe();
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="OrderClosed"/> event.
        /// </summary>
        /// <param name="eventArgs"><see cref="OrderClosedEventArgs"/></param>
        public void OnOrderClosed(OrderClosedEventArgs eventArgs)
        {
            lock (_instanceLocker)
            {
                _orderClosed?.Invoke(this, eventArgs);
            }
        }

        /// <summary>
        /// Gets the order uri.
        /// </summary>
        /// <returns><see cref="Uri"/></returns>
        protected virtual Uri GetOrderUri()
        {
            // The surrogate id is appended as a path segment. A BaseUri ending in /orders with
            // SurrogateId 42 gives a uri ending in /orders/42.
            var orderUri = new Uri($"{Configuration.OrdersClientConfiguration.BaseUri}/{_orderId.SurrogateId}");
            return orderUri;
        }

        private void EnsureSubscribed()
        {
            // Repeated calls share one open stream, so adding many handlers subscribes only once.
            if (_orderItemCollectionCache != null)
            {
                return;
            }

            Uri orderUri = GetOrderUri();

            // Built in a local so that a not-found result leaves the field null, and the next call
            // tries again. Updates are capped at IndividualMaxItemUpdatesPerSecond.
            var orderItemCollectionCache = new OrderLightstreamerItemCollectionCache(
                _swanClientContext,
                _restAuthenticationClient,
                _lightstreamerManager,
                orderUri,
                _orderId.SurrogateId,
                Configuration.ClientSettings.IndividualMaxItemUpdatesPerSecond);

            // No items means the server returned nothing for this order, so the cache is not
            // stored.
            if (orderItemCollectionCache.Items.Count == 0)
            {
                orderItemCollectionCache.Dispose();
                throw GetOrderNotFoundException();
            }

            _orderItemCollectionCache = orderItemCollectionCache;
            // Attached only after the field is set, so EnsureUnsubscribed can always detach it
            // from the same instance.
            _orderItemCollectionCache.CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, ItemCollectionChangedEventArgs<OrderDto> eventArgs)
        {
            OrderDto item = eventArgs.Item;

            if (eventArgs.Action == ItemCollectionAction.Update)
            {
                HandleCollectionItemUpdate(item);
                return;
            }

            // A removal first pushes the final state as a change and then reports closure.
            // Listeners see the last values before OrderClosed. Other actions are ignored.
            if (eventArgs.Action == ItemCollectionAction.Remove)
            {
                HandleCollectionItemUpdate(item);
                HandleCollectionItemRemoval(item);
            }
        }

        private void HandleCollectionItemUpdate(OrderDto order)
        {
            // The client exists only after Order has been read. Before that, only listeners are
            // notified.
            _orderClient?.Update(order);

            var eventArgs = new OrderChangedEventArgs(order);

            OnOrderChanged(eventArgs);
        }

        private void HandleCollectionItemRemoval(OrderDto order)
        {
            var eventArgs = new OrderClosedEventArgs(order);

            OnOrderClosed(eventArgs);
        }

        private OrderNotFoundException GetOrderNotFoundException() => new OrderNotFoundException(
            "Order not found and may have been cancelled",
            _orderId);

        /// <summary>
        /// Called from the remove accessors while the lock is held.
        /// </summary>
        private void CheckUnsubscribe()
        {
            if (_orderChanged == null && _orderClosed == null)
            {
                EnsureUnsubscribed();
            }
        }

        /// <summary>
        /// Ensures that the order subscription is closed down.
        /// </summary>
        private void EnsureUnsubscribed()
        {
            if (_orderItemCollectionCache != null)
            {
                // Detached before disposing so no late update reaches this instance.
                _orderItemCollectionCache.CollectionChanged -= OnCollectionChanged;

                _orderItemCollectionCache.Dispose();
                _orderItemCollectionCache = null;
            }
        }

        /// <summary>
        /// Disposes the resources used by this class.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls do nothing. After disposal, adding handlers or reading Order throws
            // ObjectDisposedException, but handlers can still be removed.
            if (_isDisposed)
            {
                return;
            }

            EnsureUnsubscribed();

            _isDisposed = true;
        }
    }
}
