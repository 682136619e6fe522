using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache
{
    /// <summary>
    /// Cache for OrderCancellingResponse.
    /// </summary>
    internal class OrderCancellingResponseLightstreamerItemCollectionCache : LightstreamerItemCollectionCache<long, OrderCancellingResponseDto>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the <see cref="OrderCancellingResponseLightstreamerItemCollectionCache" />.
        /// </summary>
        /// <param name="swanClientContext">The context to use with the client.</param>
        /// <param name="lightstreamerManager">The lightstreamer manager.</param>
        /// <param name="groupId">The id of the cache.</param>
        /// <param name="maxItemUpdatesPerSecond">The maximum updates per second to lightstreamer.</param>
        public OrderCancellingResponseLightstreamerItemCollectionCache(
            ISwanClientContext swanClientContext,
            ILightstreamerManager lightstreamerManager,
            long groupId,
            double maxItemUpdatesPerSecond)
            : base(swanClientContext, lightstreamerManager, new EmptySnapshotProvider<OrderCancellingResponseDto>(), groupId, maxItemUpdatesPerSecond)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a subscription for this cache.
        /// </summary>
        /// <returns>The subscription to use.</returns>
        protected override ILsSubscription<OrderCancellingResponseDto> GetSubscription()
        {
            // The group type is passed both as the group and, via its name, as the subscription's
            // string argument, so the two stay in step if the enum value changes.
            var subscription = LightstreamerManager.GetCommandSubscription(
                GroupType.PublicApiV1OrderCancellingResponses, 
                this.GroupId,
                GroupType.PublicApiV1OrderCancellingResponses.ToString(),
                new OrderCancellingResponseDeserializer(), 
                this.MaxItemUpdatesPerSecond);
            return subscription;
        }

        /// <summary>
        /// Called when an item is received from the client.
        /// </summary>
        /// <param name="message">The message recieved.</param>
        protected override void OnItemRecieved(LightstreamerMessage<OrderCancellingResponseDto> message)
        {
            // Every response is raised as an Add with no old item, since responses are passed on
            // as they arrive rather than replacing a stored entry.
            var eventArgs = new ItemCollectionChangedEventArgs<OrderCancellingResponseDto>(
                message.Item,
                null,
                ItemCollectionAction.Add);

            // Nothing is stored here; subscribers only see the response through this event.
            this.OnItemCollectionChanged(eventArgs);
        }

        /// <summary>
        /// Gets the cache key for an item.
        /// </summary>
        /// <param name="item">The item to get the key for.</param>
        /// <returns>The key of the item.</returns>
        protected override long GetCacheKey(OrderCancellingResponseDto item)
        {
            // Every response gets the same key of 0, so any keyed lookup in the base class cannot
            // tell two responses apart.
            return 0;
        }

        /// <summary>
        /// Returns the subscription to the <see cref="LightstreamerManager" />.
        /// </summary>
        protected override void ReturnSubscription()
        {
            // The null check makes a second return a no-op, so the subscription is never handed
            // back twice.
            if (this.Subscription != null)
            {
                // The group type and id must match those used in GetSubscription, or the manager
                // is handed back a subscription under a different group.
                LightstreamerManager.ReturnCommandSubscription(
                    this.Subscription, 
                    GroupType.PublicApiV1OrderCancellingResponses,
                    this.GroupId);
                // Clearing the field after returning it is what keeps later calls to this method
                // from returning it again.
                this.Subscription = null;
            }
        }

        #endregion
    }
}
