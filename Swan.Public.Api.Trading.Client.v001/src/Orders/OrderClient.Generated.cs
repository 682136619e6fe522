using System;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.EditableModel.Booking;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.LinkedOrder;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.Market;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.Order;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
#pragma warning disable 1591
    // ReSharper disable CheckNamespace, RedundantNameQualifier,
    // ReSharper disable RedundantOverridenMember, UseNameofExpression, DoNotCallOverridableMethodsInConstructor
    internal class OrderClient : EditableOrder, IOrder, IDisposable, IEquatable<OrderClient>
    {
#pragma warning restore 1591
        /// <summary>
        /// The same subscription cache is used to both acquire and return this order's market and
        /// order subscriptions, so its reference counts stay balanced.
        /// </summary>
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ISubscriptionCache _subscriptionCache;
        private readonly object _instanceLocker = new object();

        private bool _isDisposed;
        private IMarketSubscription _marketSubscription;
        private IOrderSubscription _orderSubscription;


        internal OrderClient(
            ISwanClientContext swanClientContext, 
            OrderDto order,
            ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ISubscriptionCache subscriptionCache
            )
                : base(order)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _subscriptionCache = subscriptionCache;
        }

        ~OrderClient()
        {
        }

        /// <summary>
        /// The Market associated with this Order.
        /// </summary>
        public IMarket Market
        {
            get
            {
                return MarketSubscription.Market;

            }
        }

        /// <summary>
        /// Acquired lazily and at most once per instance. Each GetSubscription call adds a
        /// reference, and Dispose returns each field only once.
        /// </summary>
        private IMarketSubscription MarketSubscription
        {
            get
            {
                // The lock stops two threads that read the property for the first time from each
                // taking a reference.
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
        /// Event that is raised for every change on the Order
        /// </summary>
        public event EventHandler<OrderChangedEventArgs>  OrderChanged
        {
            // Adding a handler creates the order subscription if there is none. The cache
            // reference stays held until Dispose, even after every handler is removed.
            add
            {
                OrderSubscription.OrderChanged += value;
            }
            remove
            {
                OrderSubscription.OrderChanged -= value;
            }
        }
        
        /// <summary>
        /// Event that is raised for when an Order has been deleted.  Order no longer exists and should be disposed of.
        /// </summary>
        public event EventHandler<OrderClosedEventArgs> OrderClosed
        {
            add
            {
                OrderSubscription.OrderClosed += value;
            }
            remove
            {
                OrderSubscription.OrderClosed -= value;
            }
        }

        /// <summary>
        /// Event that is raised when the Order is disposing.
        /// </summary>
        public event EventHandler<OrderDisposingEventArgs> OrderDisposing;

        private void OnOrderDisposing()
        {
            var handler = OrderDisposing;
            if (handler != null)
            {
                handler(null, new OrderDisposingEventArgs(this));
            }
        }

        private IOrderSubscription OrderSubscription
        {
            get
            {
                lock (_instanceLocker)
                {
                    if (_orderSubscription == null)
                    {
                        // The same test is repeated in Dispose. This makes sure the subscription
                        // goes back under the interface type it was taken with, because the cache
                        // keys entries by typeof(T).
                        if (LinkedTradeInstructionIdentifier == null)
                        {
                            _orderSubscription = _subscriptionCache.GetSubscription<IOrderSubscription>(InstructionIdentifier);
                        }
                        else
                        {
                            // A linked order is keyed by the pair of both identifiers, not by its
                            // own identifier alone.
                            var linkedOrderSubscriptionKey = new LinkedOrderId(LinkedTradeInstructionIdentifier, InstructionIdentifier);
                            _orderSubscription = _subscriptionCache.GetSubscription<ILinkedOrderSubscription>(linkedOrderSubscriptionKey);
                        }

                        // This is set only when this instance first acquires the subscription. The
                        // cache gives the same subscription object to every OrderClient with the
                        // same key, so it holds whichever instance assigned it last.
                        _orderSubscription.Order = this;
                    }

                    return _orderSubscription;
                }
            }
        }

        /// <summary>
        /// Compares two Orders to see if they're equal to each other.
        /// </summary>
        public bool Equals(OrderClient other)
        {
            return base.Equals(other);
        }

        /// <summary>
        /// Gets the HashCode of the Order
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Raises OrderDisposing and returns the held subscriptions to the subscription cache.
        /// </summary>
        public void Dispose()
        {
            // A second call does nothing. OrderDisposing is raised first, while the subscriptions
            // are still held and the lock is taken.
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    return;
                }

                OnOrderDisposing();

                if (_marketSubscription != null)
                {
                    // This only lowers the shared count. The market subscription is disposed when
                    // its last holder returns it.
                    _subscriptionCache.ReturnSubscription<IMarketSubscription>(_marketSubscription);
                    _marketSubscription = null;
                }

                if (_orderSubscription != null)
                {
                    if (LinkedTradeInstructionIdentifier == null)
                    {
                        _subscriptionCache.ReturnSubscription<IOrderSubscription>(_orderSubscription);
                    }
                    else
                    {
                        // The cast makes T ILinkedOrderSubscription, so the cache looks the
                        // subscription up in the same type entry it came from.
                        _subscriptionCache.ReturnSubscription<ILinkedOrderSubscription>((ILinkedOrderSubscription)_orderSubscription);
                    }

                    _orderSubscription = null;
                }

                _isDisposed = true;
            }
        }
    }
}
