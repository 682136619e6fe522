/*
 * Keeps a cache of the market summaries in one market group, keyed by market id. The cache is
 * filled from a REST list snapshot and kept current by a merged Lightstreamer group subscription.
 * The constructor builds the snapshot provider from the snapshot URI and passes it to the generic
 * base cache, along with the group id and the update rate cap. The overrides below give the base
 * class what is specific to market groups: how to get the subscription, how to key each item, and
 * how to release the subscription.
 */
using System;
using Swan.Api.Client;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Subscriptions;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache
{
    /// <summary>
    /// Encapsulates a Lightstreamer list subscription for a market list.
    /// </summary>
    internal class MarketGroupLightstreamerItemCollectionCache : LightstreamerItemCollectionCache<long, MarketSummaryDto>
    {
        public MarketGroupLightstreamerItemCollectionCache(
            ISwanClientContext swanClientContext,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager,
            Uri snapshotUri,
            long groupId,
            double maxItemUpdatesPerSecond)
            : base(swanClientContext, lightstreamerManager, new RestListSnapshotProvider<MarketSummaryDto>(swanClientContext, restAuthenticationClient, snapshotUri), groupId, maxItemUpdatesPerSecond)
        {
        }

        /// <summary>
        /// Gets the lightstreamer market group subscription.
        /// </summary>
        /// <returns></returns>
        protected override ILsSubscription<MarketSummaryDto> GetSubscription()
        {
            // The same group type is used both as the group kind and, through ToString, as the
            // subscription name; ReturnSubscription passes the same group type and GroupId, so the
            // manager can match the release to this request.
            var subscription = LightstreamerManager.GetMergedGroupSubscription(
                GroupType.PublicApiV1MarketSummarys, 
                GroupId, 
                GroupType.PublicApiV1MarketSummarys.ToString(),
                new MarketSummaryDeserializer(), 
                MaxItemUpdatesPerSecond);
            return subscription;
        }

        /// <summary>
        /// Retrieves the cache key for a particular market
        /// </summary>
        /// <param name="item"><see cref="MarketSummaryDto"/></param>
        /// <returns></returns>
        protected override long GetCacheKey(MarketSummaryDto item)
        {
            // Keying by market Id means a snapshot entry and a later streamed update for the same
            // market fall into the same cache slot.
            return item.Id;
        }

        /// <summary>
        /// Return the subscription
        /// </summary>
        protected override void ReturnSubscription()
        {
            // Because the field is cleared after release, a second call finds it null and does
            // nothing.
            if (Subscription != null)
            {
                LightstreamerManager.ReturnMergedGroupSubscription(Subscription, GroupType.PublicApiV1MarketSummarys, GroupId);
                // Clearing the field stops the same subscription from being handed back to the
                // manager twice.
                Subscription = null;
            }
        }
    }
}
