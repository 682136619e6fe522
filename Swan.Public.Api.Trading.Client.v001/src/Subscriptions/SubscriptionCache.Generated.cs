using System;
using System.Collections.Generic;
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.LinkedOrder;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.Market;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.MarketList;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.Order;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.Trade;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions
{
#pragma warning disable 1591
    // ReSharper disable CheckNamespace, RedundantNameQualifier,
    // ReSharper disable RedundantOverridenMember, UseNameofExpression, DoNotCallOverridableMethodsInConstructor
    internal class SubscriptionCache : ISubscriptionCache, IDisposable
    {
#pragma warning restore 1591

        /// <summary>
        /// Entries are keyed by interface type, then by subscription key. The same key under two
        /// interface types gives two separate subscriptions and two separate counts.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<object, SubscriptionReferenceCounter>> _subscriptions;
        private readonly Dictionary<Type, ISubscriptionFactory> _subscriptionFactories;

        private readonly object _instanceLocker = new object();
        private bool _isDisposed;

        /// <summary>
        /// Constructor initializing the Subscription Factories.
        /// </summary>
        public SubscriptionCache(
            ISwanClientContext swanClientContext,
            ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager
            )
        {
            _subscriptions = new Dictionary<Type, Dictionary<object,SubscriptionReferenceCounter>>();

            // A type missing from this table makes GetSubscription throw from the dictionary
            // indexer. Most factories are given this cache so the subscriptions they create can
            // take further subscriptions from it.
            _subscriptionFactories = new Dictionary<Type, ISubscriptionFactory>()
            {
                {typeof(IMarketListSubscription), new MarketListSubscriptionFactory(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager)},
                {typeof(IMarketListItemsSubscription), new MarketListItemsSubscriptionFactory(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager)},
                {typeof(IMarketSubscription), new MarketSubscriptionFactory(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager, this)},
                {typeof(ITradeSubscription), new TradeSubscriptionFactory(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager, this)},
                {typeof(IOrderSubscription), new OrderSubscriptionFactory(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager, this)},
                {typeof(ILinkedOrderSubscription), new LinkedOrderSubscriptionFactory(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager, this)},
            };
        }

        ~SubscriptionCache()
        {
        }

        /// <summary>
        /// Gets a Subscription from the Subscription Cache if there is one there or else creates one and puts it in the cache.
        /// </summary>
        public T GetSubscription<T>(object key) where T : ISubscription
        {
            T item;

            Type type = typeof(T);

            lock (_instanceLocker)
            {
                Dictionary<object, SubscriptionReferenceCounter> dictionaryOfKeys;
                if (_subscriptions.ContainsKey(type))
                {
                    dictionaryOfKeys = _subscriptions[type];
                }
                else
                {
                    dictionaryOfKeys = new Dictionary<object,SubscriptionReferenceCounter>();
                    _subscriptions[type] = dictionaryOfKeys;
                }

                SubscriptionReferenceCounter subscriptionReferenceCounter;
                if(dictionaryOfKeys.ContainsKey(key))
                {
                    subscriptionReferenceCounter = dictionaryOfKeys[key];
                    item = (T)subscriptionReferenceCounter.Subscription;
                }
                else
                {
                    // Create runs inside the lock. Monitor locks are reentrant, so a factory that
                    // calls back into this cache on the same thread does not deadlock. If Create
                    // throws, no entry is stored.
                    item = (T)_subscriptionFactories[type].Create(key);
                    subscriptionReferenceCounter = new SubscriptionReferenceCounter(item);
                    dictionaryOfKeys[key] = subscriptionReferenceCounter;
                }

                // Every GetSubscription call must be matched by exactly one ReturnSubscription.
                // For example, two orders with the same id raise the count to 2, and only the
                // second return disposes the subscription.
                subscriptionReferenceCounter.ReferenceCount++;
            }

            return item;

        }

        /// <summary>
        /// Returns the Subscription to the cache so that it can be disposed if needed.
        /// </summary>
        public void ReturnSubscription<T>(T subscription) where T : ISubscription
        {
            Type type = typeof (T);

            // Lookup uses the subscription's own Key, so it has to equal the key it was created
            // with for the entry to be found.
            object key = subscription.Key;
            
            lock (_instanceLocker)
            {
                if (_subscriptions.ContainsKey(type) && _subscriptions[type].ContainsKey(key))
                {
                    SubscriptionReferenceCounter subscriptionReferenceCounter = _subscriptions[type][key];
                    subscriptionReferenceCounter.ReferenceCount--;

                    if (subscriptionReferenceCounter.ReferenceCount == 0)
                    {
                       // The entry is removed before the counter is disposed, so the next
                       // GetSubscription for this key creates a new subscription.
                       _subscriptions[type].Remove(key);
                        subscriptionReferenceCounter.Dispose();        
                    }
                    
                }
                else
                {
                    // An extra return after the count has reached 0 ends up here, because that
                    // entry has already been removed.
                    throw new ArgumentException(string.Format("Trying to return Subscription Type {0} with Key {1} is invalid as that combination is not in the Subscription cache.", type, key));
                }
            }
        }

        /// <summary>
        /// Disposes all values in the cache.
        /// </summary>
        public void Dispose()
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    return;
                }

                if (_subscriptions != null)
                {
                    foreach (var dictionaryOfKeys in _subscriptions.Values)
                    {
                        foreach (var subscriptionReferenceCounter in dictionaryOfKeys.Values)
                        {
                            // Every subscription is disposed whatever its count. Later
                            // ReturnSubscription calls for these subscriptions throw, because the
                            // maps are cleared.
                            subscriptionReferenceCounter.Dispose();
                        }

                        dictionaryOfKeys.Clear();
                    }
                    _subscriptions.Clear();
                }

                _isDisposed = true;
            }
        }
    }
}
