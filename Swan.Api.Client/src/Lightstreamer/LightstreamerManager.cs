/*
 * Keeps one Lightstreamer connection and caches of the subscriptions made over it, so they can be
 * handed out, shared and restored after a drop. Connect must be called before any Get call, since
 * each new subscription is built with the connection current at that moment. Group and command
 * subscriptions are cached by group type and id and shared among callers with a holder count,
 * while each merged-items request gets a new subscription listed under its group type. All cache
 * access runs under one lock. A recoverable drop triggers a reconnect and resubscription of
 * everything cached, and an unrecoverable drop empties the caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Swan.Api.Client.Instrumentation;
using Swan.Api.Client.Lightstreamer.Client;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer.KeyParsing;
using Swan.Api.Client.Lightstreamer.Subscriptions;
using Swan.Api.Model;

namespace Swan.Api.Client.Lightstreamer
{
    internal class LightstreamerManager : ILightstreamerManager
    {
        private readonly ISwanClientContext _swanClientContext;
        private ILsClientConnection _lsClientConnection;
        private readonly ILightstreamerKeyParser _lightstreamerKeyParser;
        private readonly ILsHandyTableListenerFactory _lsHandyTableListenerFactory;
        private readonly ILsClientConnectionFactory lsClientConnectionFactory;

        /// <summary>
        /// Group and command subscriptions share this map, keyed first by group type and then by
        /// group id, so one type and id pair holds at most one subscription of either kind.
        /// </summary>
        private readonly IDictionary<Enum, IDictionary<long, ILsSubscription>> _groupSubscriptions;
        /// <summary>
        /// How many callers hold each cached group subscription; the last one to return it ends it.
        /// </summary>
        private readonly IDictionary<ILsSubscription, int> _groupSubscriptionHolders = new Dictionary<ILsSubscription, int>();
        /// <summary>
        /// Merged-items subscriptions are never reused, so the list for one group type can hold
        /// several, one for each Get call not yet returned.
        /// </summary>
        private readonly IDictionary<Enum, IList<ILsSubscription>> _itemSubscriptions;

        public event EventHandler Reconnected;

        private void OnReconnected()
        {
            // The null check runs inside the marshalled callback, so it sees whatever handlers are
            // attached when the callback runs.
            _swanClientContext.Marshal(_ =>
            {
                if (Reconnected != null)
                {
                    Reconnected(this, EventArgs.Empty);
                }
            });
        }

        public event EventHandler<LsClientDisconnectedEventArgs> Disconnected;

        private void OnDisconnected(LsClientDisconnectedEventArgs eventArgs)
        {
            _swanClientContext.Marshal(_ =>
            {
                if (Disconnected != null)
                {
                    Disconnected(this, eventArgs);
                }
            });
        }

        /// <summary>
        /// Guards every read and write of the subscription maps and the holder counts; Connect and
        /// the reconnect in the disconnect handler do not take it.
        /// </summary>
        private readonly object _instanceLocker = new object();

        public LightstreamerManager(ISwanClientContext swanClientContext, ILightstreamerKeyParser lightstreamerKeyParser, ILsHandyTableListenerFactory lsHandyTableListenerFactory, ILsClientConnectionFactory lsClientConnectionFactory)
        {
            _swanClientContext = swanClientContext;
            _lightstreamerKeyParser = lightstreamerKeyParser;
            _lsHandyTableListenerFactory = lsHandyTableListenerFactory;
            this.lsClientConnectionFactory = lsClientConnectionFactory;

            _groupSubscriptions = new Dictionary<Enum, IDictionary<long, ILsSubscription>>();
            _itemSubscriptions = new Dictionary<Enum, IList<ILsSubscription>>();
        }

        public void Connect(LightstreamerConfigurationDto configuration, int accountOperatorId, string username, string password)
        {
            // Detaching the handler from the previous connection stops a later drop of that
            // connection from triggering a reconnect or a cache clear here.
            if (_lsClientConnection != null)
            {
                // Just in case we want to talk to another server.
                _lsClientConnection.Disconnected -= LsClientConnectionOnDisconnected;
            }

            // Only subscriptions created after this point are given the new connection.
            _lsClientConnection = lsClientConnectionFactory.Get(configuration, accountOperatorId, username, password);
            _lsClientConnection.Disconnected += LsClientConnectionOnDisconnected;
            _lsClientConnection.Connect();
        }

        private void LsClientConnectionOnDisconnected(object sender, LsClientDisconnectedEventArgs eventArgs)
        {
            // Inform subscriber of the disconnection.
            OnDisconnected(eventArgs);

            // Any state other than these two only raises Disconnected.
            if (eventArgs.DisconnectionState == LsClientDisconnectionState.DisconnectedRecoverable)
            {
                // Reconnect and resubscribe, then inform subscriber of the state.
                _lsClientConnection.Connect();
                // Takes _instanceLocker, so get or return calls on other threads wait until the
                // caches have been enumerated.
                ResubscribeAll();
                // Raised only after ResubscribeAll returns, so handlers run once every cached
                // subscription has been subscribed again.
                OnReconnected();
            }
            else if (eventArgs.DisconnectionState == LsClientDisconnectionState.DisconnectedUnrecoverable)
            {
                // Cached subscriptions are dropped without calling Unsubscribe.
                ClearSubscriptionCaches();
            }
        }

        public ILsSubscription<T> GetMergedItemsSubscription<T>(Enum itemGroupType, long[] itemIds, string dataAdapter, IDeserializer<T> deserializer, double maxItemUpdatesPerSecond)
        {
            lock (_instanceLocker)
            {
                // Each id becomes one item name through the key parser. For example, ids {3, 7}
                // give two names, which are logged together on one line.
                var items = itemIds.Select(i => _lightstreamerKeyParser.GenerateItemName(itemGroupType, i)).ToArray();

                _swanClientContext.Log(LoggingLevel.Information, "Creating new Merged Items Subscription for Items: {0}", string.Join(", ", items));
                
                var subscription = new MergedItemsLsSubscription<T>(_swanClientContext, _lsClientConnection, _lsHandyTableListenerFactory,
                    deserializer, items, dataAdapter, maxItemUpdatesPerSecond);
                // Listed before Subscribe, so a later recoverable drop includes it in
                // ResubscribeAll.
                AddItemsSubscription(subscription, itemGroupType);
                subscription.Subscribe();

                return subscription;
            }
        }

        public ILsSubscription<T> GetMergedGroupSubscription<T>(Enum groupType, long groupId, string dataAdapter, IDeserializer<T> deserializer, double maxItemUpdatesPerSecond)
        {
            lock (_instanceLocker)
            {
                MergedGroupLsSubscription<T> sub;
                // A second caller with the same type and id gets the cached instance. The
                // deserializer, adapter and rate it passes are used only when the subscription is
                // first created.
                if (!this.TryGetGroupSubscription(groupType, groupId, out sub))
                {
                    var group = _lightstreamerKeyParser.GenerateGroupName(groupType, groupId);
                    _swanClientContext.Log(LoggingLevel.Information, "Creating new Merged Group Subscription for Group {0}", group);
                    sub = new MergedGroupLsSubscription<T>(_swanClientContext, _lsClientConnection, _lsHandyTableListenerFactory,
                        deserializer, group, dataAdapter, _lightstreamerKeyParser, maxItemUpdatesPerSecond);
                    AddGroupSubscription(sub, groupType, groupId);
                    sub.Subscribe();
                }
                int holders;
                // Counts callers per instance. Two Get calls for the same group leave a count of
                // 2, and the Return that brings it to 0 ends the subscription.
                _groupSubscriptionHolders[sub] = _groupSubscriptionHolders.TryGetValue(sub, out holders) ? holders + 1 : 1;
                return sub;
            }
        }

        public ILsSubscription<T> GetCommandSubscription<T>(Enum groupType, long groupId, string dataAdapter, IDeserializer<T> deserializer, double maxItemUpdatesPerSecond)
        {
            lock (_instanceLocker)
            {
                CommandLsSubscription<T> sub;
                // A merged group subscription already cached under this type and id would make the
                // cast in TryGetGroupSubscription throw.
                if (!this.TryGetGroupSubscription(groupType, groupId, out sub))
                {
                    var group = _lightstreamerKeyParser.GenerateGroupName(groupType, groupId);
                    _swanClientContext.Log(LoggingLevel.Information, "Creating new Command Subscription for Group {0}", group);
                    sub = new CommandLsSubscription<T>(_swanClientContext, _lsClientConnection, _lsHandyTableListenerFactory,
                        deserializer, group, dataAdapter, maxItemUpdatesPerSecond);
                    AddGroupSubscription(sub, groupType, groupId);
                    sub.Subscribe();
                }
                int holders;
                _groupSubscriptionHolders[sub] = _groupSubscriptionHolders.TryGetValue(sub, out holders) ? holders + 1 : 1;
                return sub;
            }
        }

        public void ReturnMergedItemsSubscription<T>(ILsSubscription<T> lsSubscription, Enum itemGroupType)
        {
            lock (_instanceLocker)
            {
                // The cast throws InvalidCastException if a subscription of another kind is
                // passed.
                var subscription = (MergedItemsLsSubscription<T>)lsSubscription;
                // Matched by reference. An instance not in the list, such as one already returned
                // or dropped by a cache clear, is ignored, so a second return does nothing.
                if (_itemSubscriptions.ContainsKey(itemGroupType) && _itemSubscriptions[itemGroupType].Contains(subscription))
                {
                    subscription.Unsubscribe();
                    _itemSubscriptions[itemGroupType].Remove(subscription);
                }
            }
        }

        public void ReturnMergedGroupSubscription<T>(ILsSubscription<T> lsSubscription, Enum groupType, long groupId)
        {
            lock (_instanceLocker)
            {
                var subscription = (MergedGroupLsSubscription<T>)lsSubscription;
                // A shared group subscription is unsubscribed and removed only when the last
                // caller holding the cached instance returns it.
                if (_groupSubscriptionHolders.ContainsKey(subscription) && --_groupSubscriptionHolders[subscription] == 0)
                {
                    subscription.Unsubscribe();
                    // groupType and groupId must be those the subscription was obtained with,
                    // because the cache entry is found by these keys, not by the instance.
                    _groupSubscriptions[groupType].Remove(groupId);
                    _groupSubscriptionHolders.Remove(subscription);
                }       
            }
        }

        public void ReturnCommandSubscription<T>(ILsSubscription<T> lsSubscription, Enum groupType, long groupId)
        {
            lock (_instanceLocker)
            {
                var subscription = (CommandLsSubscription<T>)lsSubscription;
                // Same counting as merged group returns: a count of 2 drops to 1 and nothing else
                // happens, while the call that reaches 0 unsubscribes and removes both the cache
                // entry and the count.
                if (_groupSubscriptionHolders.ContainsKey(subscription) && --_groupSubscriptionHolders[subscription] == 0)
                {
                    subscription.Unsubscribe();
                    _groupSubscriptions[groupType].Remove(groupId);
                    _groupSubscriptionHolders.Remove(subscription);
                }  
            }
        }
        
        /// <summary>
        /// Returns false with the default value when either the type or the id is missing. A cached
        /// entry of another kind makes the cast throw instead of returning false.
        /// </summary>
        private bool TryGetGroupSubscription<T>(Enum groupType, long groupId, out T subscription) where T : ILsSubscription
        {
            var gotSubscription = false;
            subscription = default(T);

            if (_groupSubscriptions.ContainsKey(groupType))
            {
                var groupTypeSubscriptions = _groupSubscriptions[groupType];
                if (groupTypeSubscriptions.ContainsKey(groupId))
                {
                    subscription = (T)groupTypeSubscriptions[groupId];
                    gotSubscription = true;
                }
            }

            return gotSubscription;
        }

        /// <summary>
        /// The inner map for a group type is created on first use. The indexer assignment
        /// overwrites any earlier entry for the same id.
        /// </summary>
        private void AddGroupSubscription(ILsSubscription groupSubscription, Enum groupType, long groupId)
        {
            IDictionary<long, ILsSubscription> groupSubs;
            if (_groupSubscriptions.ContainsKey(groupType))
            {
                groupSubs = _groupSubscriptions[groupType];
            }
            else
            {
                groupSubs = new Dictionary<long, ILsSubscription>();
                _groupSubscriptions.Add(groupType, groupSubs);
            }

            groupSubs[groupId] = groupSubscription;
        }

        /// <summary>
        /// The list for a group type is created on first use. Duplicates are not checked, because
        /// each call passes a newly created subscription.
        /// </summary>
        private void AddItemsSubscription(ILsSubscription itemsSubscription, Enum itemGroupType)
        {
            IList<ILsSubscription> itemSubs;
            if (_itemSubscriptions.ContainsKey(itemGroupType))
            {
                itemSubs = _itemSubscriptions[itemGroupType];
            }
            else
            {
                itemSubs = new List<ILsSubscription>();
                _itemSubscriptions.Add(itemGroupType, itemSubs);
            }

            itemSubs.Add(itemsSubscription);
        }

        private void ResubscribeAll()
        {
            // Unsubscribing may lead to issues depending upon the state of our client as the any unsubs that require a transmit
            // would fail due to a closed stream. We need to lazy unsuscribe. Therefore just resubscribe and when the client
            // closes unsubscriptions will be fine.
            // We should deactivate the items but the teardown sends a message down the stream, therefore we bypass that step.

            lock (_instanceLocker)
            {
                // Group subscriptions are subscribed first, then item subscriptions. Each cached
                // instance is subscribed again without unsubscribing, as explained above.
                foreach (var subGroup in _groupSubscriptions.Values)
                {
                    foreach (var sub in subGroup.Values)
                    {
                        sub.Subscribe();
                    }
                }

                foreach (var subList in _itemSubscriptions.Values)
                {
                    foreach (var sub in subList)
                    {
                        sub.Subscribe();
                    }
                }
            }
        }

        private void ClearSubscriptionCaches()
        {
            lock (_instanceLocker)
            {
                // The inner collections, the outer maps and the holder counts are all emptied.
                // Afterwards a Get builds a fresh subscription, and a Return of an earlier one
                // finds nothing and does nothing.
                foreach (var subGroup in _groupSubscriptions.Values)
                {
                    subGroup.Clear();
                }
                _groupSubscriptions.Clear();
                _groupSubscriptionHolders.Clear();

                foreach (var subList in _itemSubscriptions.Values)
                {
                    subList.Clear();
                }
                _itemSubscriptions.Clear();
            }
        }
    }
}
