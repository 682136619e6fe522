/*
 * Caches the markets of one group, keyed by market id. The data comes first from a single REST
 * snapshot URI and is then kept current through a merged Lightstreamer group subscription for that
 * group id. The subscription is handed back to the manager with the same group type and id it was
 * obtained with.
 */
namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache
{
    using System;

    using Swan.Api.Client;
    using Swan.Api.Client.Lightstreamer;
    using Swan.Api.Client.Lightstreamer.Subscriptions;
    using Swan.Public.Api.Trading.Client.v001.Authentication;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Subscriptions;
    using Swan.Public.Api.Trading.Model.v001;
    using ISwanClientContext = Swan.Public.Api.Trading.Client.v001.ISwanClientContext;

    internal class MarketLightstreamerItemCollectionCache : LightstreamerItemCollectionCache<long, MarketDto>
    {
        /// <summary>
        /// Unlike the item-based market cache, the snapshot here is one REST call to snapshotUri
        /// rather than one call per market.
        /// </summary>
        public MarketLightstreamerItemCollectionCache(ISwanClientContext swanClientContext, IRestAuthenticationClient restAuthenticationClient, ILightstreamerManager lightstreamerManager, Uri snapshotUri, long groupId, double maxItemUpdatesPerSecond)
            : base(swanClientContext, lightstreamerManager, new RestItemSnapshotProvider<MarketDto>(swanClientContext, restAuthenticationClient, snapshotUri), groupId, maxItemUpdatesPerSecond)
        {
        }

        protected override ILsSubscription<MarketDto> GetSubscription()
        {
            var subscription = LightstreamerManager.GetMergedGroupSubscription(
                GroupType.PublicApiV1Market,
                GroupId,
                GroupType.PublicApiV1Market.ToString(),
                new MarketDeserializer(),
                MaxItemUpdatesPerSecond);

            return subscription;
        }

        protected override long GetCacheKey(MarketDto item)
        {
            return item.Id;
        }

        protected override void ReturnSubscription()
        {
            // Clearing Subscription after returning it stops a second call from returning it
            // again.
            if (Subscription != null)
            {
                LightstreamerManager.ReturnMergedGroupSubscription(Subscription, GroupType.PublicApiV1Market, GroupId);
                Subscription = null;
            }
        }
    }
}
