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
    /// Cache for OrderEditingResponse.
    /// </summary>
    internal class OrderEditingResponseLightstreamerItemCollectionCache : LightstreamerItemCollectionCache<long, OrderEditingResponseDto>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the <see cref="OrderEditingResponseLightstreamerItemCollectionCache" />.
        /// </summary>
        /// <param name="swanClientContext">The context to use with the client.</param>
        /// <param name="lightstreamerManager">The lightstreamer manager.</param>
        /// <param name="groupId">The id of the cache.</param>
        /// <param name="maxItemUpdatesPerSecond">The maximum updates per second to lightstreamer.</param>
        public OrderEditingResponseLightstreamerItemCollectionCache(
            ISwanClientContext swanClientContext,
            ILightstreamerManager lightstreamerManager,
            long groupId,
            double maxItemUpdatesPerSecond)
            : base(swanClientContext, lightstreamerManager, new EmptySnapshotProvider<OrderEditingResponseDto>(), groupId, maxItemUpdatesPerSecond)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a subscription for this cache.
        /// </summary>
        /// <returns>The subscription to use.</returns>
        protected override ILsSubscription<OrderEditingResponseDto> GetSubscription()
        {
            // The group type is given both as the group and, through its name, as the string
            // argument; change both together.
            var subscription = LightstreamerManager.GetCommandSubscription(
                GroupType.PublicApiV1OrderEditingResponses, 
                this.GroupId,
                GroupType.PublicApiV1OrderEditingResponses.ToString(),
                new OrderEditingResponseDeserializer(), 
                this.MaxItemUpdatesPerSecond);
            return subscription;
        }

        /// <summary>
        /// Called when an item is received from the client.
        /// </summary>
        /// <param name="message">The message recieved.</param>
        protected override void OnItemRecieved(LightstreamerMessage<OrderEditingResponseDto> message)
        {
            // Editing responses are forwarded as Add events with no previous item; the cache keeps
            // no entry to replace.
            var eventArgs = new ItemCollectionChangedEventArgs<OrderEditingResponseDto>(
                message.Item,
                null,
                ItemCollectionAction.Add);

            // The event is the only way a subscriber receives the editing response.
            this.OnItemCollectionChanged(eventArgs);
        }

        /// <summary>
        /// Gets the cache key for an item.
        /// </summary>
        /// <param name="item">The item to get the key for.</param>
        /// <returns>The key of the item.</returns>
        protected override long GetCacheKey(OrderEditingResponseDto item)
        {
            // All editing responses share key 0, so keys cannot separate one response from
            // another.
            return 0;
        }

        /// <summary>
        /// Returns the subscription to the <see cref="LightstreamerManager" />.
        /// </summary>
        protected override void ReturnSubscription()
        {
            // Guarding on null means repeated calls return the subscription at most once.
            if (this.Subscription != null)
            {
                // Group type and id here must be the same pair used to get the subscription.
                LightstreamerManager.ReturnCommandSubscription(
                    this.Subscription, 
                    GroupType.PublicApiV1OrderEditingResponses,
                    this.GroupId);
                // Setting the field to null marks the subscription as returned for any later call.
                this.Subscription = null;
            }
        }

        #endregion
    }
}
