using System;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache
{
    /// <summary>
    /// Cache for Order.
    /// </summary>
    internal class OrderLightstreamerItemCollectionCache : LightstreamerItemCollectionCache<InstructionIdentifierDto, OrderDto>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the <see cref="OrderLightstreamerItemCollectionCache" />.
        /// </summary>
        /// <param name="swanClientContext">The context to use with the client.</param>
        /// <param name="restAuthenticationClient">The authentication client to use in rest calls.</param>
        /// <param name="lightstreamerManager">The lightstreamer manager.</param>
        /// <param name="snapshotUri">The uri of the snapshot.</param>
        /// <param name="groupId">The id of the cache.</param>
        /// <param name="maxItemUpdatesPerSecond">The maximum updates per second to lightstreamer.</param>
        public OrderLightstreamerItemCollectionCache(
            ISwanClientContext swanClientContext,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager,
            Uri snapshotUri,
            long groupId,
            double maxItemUpdatesPerSecond)
            : base(swanClientContext, lightstreamerManager, new RestItemSnapshotProvider<OrderDto>(swanClientContext, restAuthenticationClient, snapshotUri), groupId, maxItemUpdatesPerSecond)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a subscription for this cache.
        /// </summary>
        /// <returns>The subscription to use.</returns>
        protected override ILsSubscription<OrderDto> GetSubscription()
        {
            // Orders use the REST snapshot provider, so the base class starts from loaded data and
            // this subscription streams the changes on top of it.
            var subscription = LightstreamerManager.GetCommandSubscription(
                GroupType.PublicApiV1Order, 
                this.GroupId,
                GroupType.PublicApiV1Order.ToString(),
                new OrderDeserializer(), 
                this.MaxItemUpdatesPerSecond);
            return subscription;
        }

        /// <summary>
        /// Gets the cache key for an item.
        /// </summary>
        /// <param name="item">The item to get the key for.</param>
        /// <returns>The key of the item.</returns>
        protected override InstructionIdentifierDto GetCacheKey(OrderDto item)
        {
            // Orders are keyed by instruction identifier, so an update with the same identifier
            // refers to the same cached order; a null identifier gives a null key.
            return item.InstructionIdentifier;
        }

        /// <summary>
        /// Returns the subscription to the <see cref="LightstreamerManager" />.
        /// </summary>
        protected override void ReturnSubscription()
        {
            // The null check stops a second call from returning the subscription again.
            if (this.Subscription != null)
            {
                // The group type and id have to match the ones passed in GetSubscription.
                LightstreamerManager.ReturnCommandSubscription(
                    this.Subscription, 
                    GroupType.PublicApiV1Order,
                    this.GroupId);
                // Clearing the field marks the subscription as returned.
                this.Subscription = null;
            }
        }

        #endregion
    }
}
