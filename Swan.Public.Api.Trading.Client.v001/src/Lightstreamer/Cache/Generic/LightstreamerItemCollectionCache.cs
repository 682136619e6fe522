using System;
using System.Collections.Generic;
using System.Linq;
using Swan.Api.Client.Instrumentation;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Subscriptions;
using Swan.Api.Model;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic
{
    /// <summary>
    /// Mirrors a live item set: loads a snapshot on first use, then applies feed messages under
    /// CacheAccessLocker, and reloads the snapshot when the era rises or the structure changes.
    /// </summary>
    internal abstract class LightstreamerItemCollectionCache<TKey, TItem> : IDisposable
        where TKey : IEquatable<TKey>
        where TItem : IEquatable<TItem>
    {
        /// <summary>
        /// Marks that no era is known yet, so the next feed message adopts its own era instead of
        /// forcing a reload.
        /// </summary>
        private const long UninitializedEra = -1L;

        private readonly ISwanClientContext _swanClientContext;
        private readonly ISnapshotProvider<TItem> _snapshotProvider;

        /// <summary>
        /// Each entry keeps the item's sequence number next to its content, so later messages and
        /// snapshots are applied only when newer.
        /// </summary>
        private readonly IDictionary<TKey, ApiResponseDto<TItem>> _itemsCache =
            new Dictionary<TKey, ApiResponseDto<TItem>>();

        private bool _isDisposed;
        protected readonly object CacheAccessLocker = new object();
        protected readonly ILightstreamerManager LightstreamerManager;

        protected readonly long GroupId;
        protected readonly double MaxItemUpdatesPerSecond;
        protected ILsSubscription<TItem> Subscription;
        private long _currentSequenceEra = UninitializedEra;

        protected LightstreamerItemCollectionCache(ISwanClientContext swanClientContext,
            ILightstreamerManager lightstreamerManager, ISnapshotProvider<TItem> snapshotProvider, long groupId,
            double maxItemUpdatesPerSecond)
        {
            _swanClientContext = swanClientContext;
            LightstreamerManager = lightstreamerManager;
            _snapshotProvider = snapshotProvider;
            GroupId = groupId;
            MaxItemUpdatesPerSecond = maxItemUpdatesPerSecond;
        }

        ~LightstreamerItemCollectionCache()
        {
        }


        public IList<TItem> Items
        {
            get
            {
                lock (CacheAccessLocker)
                {
                    EnsureInitialized();
                    // Returns a copied list, so callers can enumerate it while the cache changes.
                    return _itemsCache.Values.Select(i => i.Content).ToList();
                }
            }
        }

        public TItem this[TKey key]
        {
            get
            {
                lock (CacheAccessLocker)
                {
                    EnsureInitialized();

                    //will throw if the key doesnt exist
                    var itemDto = _itemsCache[key];
                    return itemDto.Content;
                }
            }
        }

        public bool TryGetItem(TKey key, out TItem item)
        {
            // Stays default(TItem) when the key is absent.
            item = default(TItem);

            lock (CacheAccessLocker)
            {
                EnsureInitialized();
                if (_itemsCache.ContainsKey(key))
                {
                    item = _itemsCache[key].Content;
                    return true;
                }
            }

            return false;
        }

        public bool IsInitialized { get; private set; }

        private void ReSynchronizeWithSnapshot()
        {
            lock (CacheAccessLocker)
            {
                if (!IsInitialized)
                {
                    return;
                }

                var deltas = PopulateCacheWithSnapshot();
                OnItemCollectionChanged(deltas);
            }
        }

        public event EventHandler<ItemCollectionChangedEventArgs<TItem>> CollectionChanged
        {
            add
            {
                lock (CacheAccessLocker)
                {
                    // Initialization runs before the handler is attached, so a new listener gets
                    // no Add events for items already loaded.
                    EnsureInitialized();
                }

                _onCollectionChanged += value;
            }
            remove { _onCollectionChanged -= value; }
        }

        protected void OnItemCollectionChanged(ItemCollectionChangedEventArgs<TItem> args)
        {
            if (_onCollectionChanged != null)
            {
                _onCollectionChanged(this, args);
            }
        }

        protected abstract ILsSubscription<TItem> GetSubscription();

        protected abstract TKey GetCacheKey(TItem item);

        protected virtual void OnItemRecieved(LightstreamerMessage<TItem> message)
        {
            TItem item, previousItem;
            ItemCollectionAction itemCollectionAction;

            // The cache is changed under the lock, but the event is raised after the lock is
            // released.
            if (TryUpdateCache(message, out item, out previousItem, out itemCollectionAction))
            {
                var args = new ItemCollectionChangedEventArgs<TItem>(item, previousItem, itemCollectionAction);
                OnItemCollectionChanged(args);
            }
        }

        protected abstract void ReturnSubscription();

        private void OnItemCollectionChanged(IEnumerable<ItemCollectionChangedEventArgs<TItem>> deltas)
        {
            foreach (var change in deltas)
            {
                OnItemCollectionChanged(change);
            }
        }

        private bool TryUpdateCache(LightstreamerMessage<TItem> message, out TItem item, out TItem previousItem,
            out ItemCollectionAction action)
        {
            item = message.Item;

            lock (CacheAccessLocker)
            {
                var key = GetCacheKey(message.Item);
                action = GetItemCollectionAction(message, key, out previousItem);

                if (action == ItemCollectionAction.Update ||
                    action == ItemCollectionAction.Add)
                {
                    var sequenceNumber = new ApiSequenceNumberDto(message.SequenceEra, message.SequenceNumber);
                    var itemDto = new ApiResponseDto<TItem>(message.Item, sequenceNumber);
                    _itemsCache[key] = itemDto;
                }
                else if ((action == ItemCollectionAction.Remove) || (message.UpdateType == UpdateType.Delete))
                {
                    _itemsCache.Remove(key);
                    previousItem = item;
                }
            }

            // None means nothing changed and no event is raised.
            return action != ItemCollectionAction.None;
        }

        private ItemCollectionAction GetItemCollectionAction(LightstreamerMessage<TItem> message, TKey key,
            out TItem previousItem)
        {
            var collectionAction = ItemCollectionAction.None;
            previousItem = default(TItem);

            ApiResponseDto<TItem> existingItem;
            var itemExists = _itemsCache.TryGetValue(key, out existingItem);

            if (message.UpdateType == UpdateType.Delete)
            {
                if (itemExists)
                {
                    previousItem = existingItem.Content;
                }

                collectionAction = ItemCollectionAction.Remove;
            }
            else if (message.UpdateType == UpdateType.Update)
            {
                // An Update for a known key counts only if its sequence number is newer. A stale
                // or equal one yields None and raises no event.
                if (itemExists)
                {
                    previousItem = existingItem.Content;
                    if (IsMoreRecent(message, existingItem))
                    {
                        collectionAction = ItemCollectionAction.Update;
                    }
                }
                else
                {
                    // An Update for an unknown key is added without any sequence check.
                    collectionAction = ItemCollectionAction.Add;
                }
            }

            // Any other update type gives None and leaves the cache unchanged.
            return collectionAction;
        }

        private void OnItemsSnapshotRequired()
        {
            lock (CacheAccessLocker)
            {
                // Monitor locks are reentrant, so this nested lock also works when called from
                // HandleEra, which already holds it. Listeners then run while the lock is held.
                ReSynchronizeWithSnapshot();
            }
        }

        /// <summary>
        /// All callers hold CacheAccessLocker. Handlers are attached before the snapshot loads so
        /// no message is missed in between. Handlers take the same lock, so they wait until the
        /// snapshot is in place.
        /// </summary>
        private void EnsureInitialized()
        {
            if (!IsInitialized)
            {
                var itemName = typeof (TItem).Name;
                if (Subscription == null)
                {
                    Subscription = GetSubscription();
                    PerformanceReporter.Reporter.Log("Subscription created for {0}", itemName);
                    Subscription.ItemUpdated += SubscriptionOnItemUpdated;
                    Subscription.StructureUpdated += SubscriptionOnStructureUpdated;
                    PerformanceReporter.Reporter.Log("Subscribed to events for {0}", itemName);
                }

                // The change list is dropped: the first load raises no CollectionChanged events.
                PopulateCacheWithSnapshot();
                PerformanceReporter.Reporter.Log("Cache populated with snapshot for {0}", itemName);

                // Set only after the snapshot loads, so a reload requested while loading returns
                // early; this load already covers it.
                IsInitialized = true;
                PerformanceReporter.Reporter.Log("Cache initialization complete for {0}", itemName);
            }
        }

        private void SubscriptionOnItemUpdated(object sender, LightstreamerMessageEventArgs<TItem> lightstreamerMessageEventArgs)
        {
            // The era is checked before the message is applied. A higher era reloads the snapshot
            // first, so the message is then compared against the reloaded entries.
            HandleEra(lightstreamerMessageEventArgs);
            OnItemRecieved(lightstreamerMessageEventArgs.Message);
        }

        private void HandleEra(LightstreamerMessageEventArgs<TItem> lightstreamerMessageEventArgs)
        {
            lock (CacheAccessLocker)
            {
                // Messages from a lower era are not rejected here; they reach the normal sequence
                // comparison.
                if (_currentSequenceEra == UninitializedEra)
                {
                    _currentSequenceEra = lightstreamerMessageEventArgs.Message.SequenceEra;
                }
                else if (lightstreamerMessageEventArgs.Message.SequenceEra > _currentSequenceEra)
                {
                    OnItemsSnapshotRequired();
                }
            }
        }

        private void SubscriptionOnStructureUpdated(object sender, StructureUpdatedEventArgs structureUpdatedEventArgs)
        {
            OnItemsSnapshotRequired();
        }

        private List<ItemCollectionChangedEventArgs<TItem>> PopulateCacheWithSnapshot()
        {
            var newItems = GetNewCacheFromSnapshot();
            var collectionChangedEvents = MergeIntoCache(newItems);

            SetEraNumber();
            return collectionChangedEvents;
        }

        private Dictionary<TKey, ApiResponseDto<TItem>> GetNewCacheFromSnapshot()
        {
            var items = _snapshotProvider.GetSnapshot();
            // ToDictionary throws if two snapshot items give the same key.
            var newCache = items.ToDictionary(i => GetCacheKey(i.Content));
            return newCache;
        }

        private static bool IsMoreRecent(LightstreamerMessage<TItem> message, ApiResponseDto<TItem> existingItem)
        {
            return IsMoreRecent(new ApiSequenceNumberDto(message.SequenceEra, message.SequenceNumber),
                existingItem.SequenceNumber);
        }

        private static bool IsMoreRecent(ApiResponseDto<TItem> item, ApiResponseDto<TItem> existingItem)
        {
            return IsMoreRecent(item.SequenceNumber, existingItem.SequenceNumber);
        }

        private static bool IsMoreRecent(ApiSequenceNumberDto sequenceNumber, ApiSequenceNumberDto existingSequenceNumber)
        {
            return sequenceNumber > existingSequenceNumber;
        }

        private List<ItemCollectionChangedEventArgs<TItem>> MergeIntoCache(
            IDictionary<TKey, ApiResponseDto<TItem>> newItems)
        {
            // Entries missing from the snapshot become Remove events, with the item itself as both
            // current and previous.
            var changeEvents =
                (from existingItem in _itemsCache
                    where !newItems.ContainsKey(existingItem.Key)
                    select new ItemCollectionChangedEventArgs<TItem>(
                        existingItem.Value.Content,
                        existingItem.Value.Content,
                        ItemCollectionAction.Remove)).ToList();

            foreach (var removedItem in changeEvents)
            {
                _itemsCache.Remove(GetCacheKey(removedItem.PreviousItem));
            }

            foreach (var newItem in newItems)
            {
                var key = newItem.Key;
                var updatedItem = newItem.Value;

                // Add new item
                ApiResponseDto<TItem> existingItem;
                if (!_itemsCache.TryGetValue(key, out existingItem))
                {
                    _itemsCache[key] = updatedItem;
                    changeEvents.Add(
                        new ItemCollectionChangedEventArgs<TItem>(
                            updatedItem.Content,
                            default(TItem),
                            ItemCollectionAction.Add));
                }
                else if (IsMoreRecent(updatedItem, existingItem))
                {
                    // The entry is replaced even when content is equal, so its sequence number
                    // moves forward. Only a real content change raises Update.
                    _itemsCache[key] = updatedItem;
                    if (!updatedItem.Content.Equals(existingItem.Content))
                    {
                        changeEvents.Add(
                            new ItemCollectionChangedEventArgs<TItem>(
                                updatedItem.Content,
                                existingItem.Content,
                                ItemCollectionAction.Update));
                    }
                }
            }

            return changeEvents;
        }

        private void SetEraNumber()
        {
            // A merged cache must hold one era only, or this throws. An empty cache goes back to
            // UninitializedEra.
            var distinctEras = _itemsCache.Values.Select(item => item.SequenceNumber.Era).Distinct().ToList();
            var distinctErasCount = distinctEras.Count;
            if (distinctErasCount > 1)
            {
                throw new Exception(string.Format("Multiple Eras in the cache {0}", string.Join(", ", distinctEras)));
            }

            _currentSequenceEra = distinctErasCount == 0 ? UninitializedEra : distinctEras.First();
        }

        public void Dispose()
        {
            // Dispose can be called more than once. The subscription is detached and returned only
            // if initialization created one.
            if(_isDisposed)
            {
                return;
            }

            if (Subscription != null)
            {
                Subscription.ItemUpdated -= SubscriptionOnItemUpdated;
                Subscription.StructureUpdated -= SubscriptionOnStructureUpdated;
                ReturnSubscription();
            }

            _isDisposed = true;
        }

        private EventHandler<ItemCollectionChangedEventArgs<TItem>> _onCollectionChanged;
    }
}
