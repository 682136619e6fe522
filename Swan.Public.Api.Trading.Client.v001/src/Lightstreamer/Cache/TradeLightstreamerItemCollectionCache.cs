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
    /// Cache for Trade.
    /// </summary>
    internal class TradeLightstreamerItemCollectionCache : LightstreamerItemCollectionCache<InstructionIdentifierDto, TradeDto>
    {
        #region Constructors and Destructors

        /// <summary>
        /// Creates a new instance of the <see cref="TradeLightstreamerItemCollectionCache" />.
        /// </summary>
        /// <param name="swanClientContext">The context to use with the client.</param>
        /// <param name="restAuthenticationClient">The authentication client to use in rest calls.</param>
        /// <param name="lightstreamerManager">The lightstreamer manager.</param>
        /// <param name="snapshotUri">The uri of the snapshot.</param>
        /// <param name="groupId">The id of the cache.</param>
        /// <param name="maxItemUpdatesPerSecond">The maximum updates per second to lightstreamer.</param>
        public TradeLightstreamerItemCollectionCache(
            ISwanClientContext swanClientContext,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager,
            Uri snapshotUri,
            long groupId,
            double maxItemUpdatesPerSecond)
            : base(swanClientContext, lightstreamerManager, new RestItemSnapshotProvider<TradeDto>(swanClientContext, restAuthenticationClient, snapshotUri), groupId, maxItemUpdatesPerSecond)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets a subscription for this cache.
        /// </summary>
        /// <returns>The subscription to use.</returns>
        protected override ILsSubscription<TradeDto> GetSubscription()
        {
            // Trades use the REST snapshot provider, so streamed updates apply on top of the
            // loaded snapshot for the same group.
            var subscription = LightstreamerManager.GetCommandSubscription(
                GroupType.PublicApiV1Trade, 
                this.GroupId,
                GroupType.PublicApiV1Trade.ToString(),
                new TradeDeserializer(), 
                this.MaxItemUpdatesPerSecond);
            return subscription;
        }

        /// <summary>
        /// Gets the cache key for an item.
        /// </summary>
        /// <param name="item">The item to get the key for.</param>
        /// <returns>The key of the item.</returns>
        protected override InstructionIdentifierDto GetCacheKey(TradeDto item)
        {
            // Trades are keyed by instruction identifier, so updates with the same identifier
            // refer to one cached trade.
            return item.InstructionIdentifier;
        }

        /// <summary>
        /// Returns the subscription to the <see cref="LightstreamerManager" />.
        /// </summary>
        protected override void ReturnSubscription()
        {
            // The null check stops the subscription from being returned twice.
            if (this.Subscription != null)
            {
                // The group type and id must be the pair used in GetSubscription.
                LightstreamerManager.ReturnCommandSubscription(
                    this.Subscription, 
                    GroupType.PublicApiV1Trade,
                    this.GroupId);
                // Setting the field to null records that the subscription has been returned.
                this.Subscription = null;
            }
        }

        #endregion
    }
}
