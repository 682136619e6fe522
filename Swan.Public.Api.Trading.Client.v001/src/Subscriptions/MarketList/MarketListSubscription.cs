/*
 * Creates the item cache for a subscription to one market list by overriding the base class's
 * cache hook. It builds the list's snapshot URL from configuration, then creates a market group
 * cache from the base class's client context, authentication client, Lightstreamer manager and the
 * configured per-second update limit.
 */
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.MarketList
{
    /// <summary>
    /// Subscription for all markets in one market list, keyed by its list identifier.
    /// </summary>
    internal class MarketListSubscription : MarketListSubscriptionBase, IMarketListSubscription
    {
        /// <summary>
        /// Set once in the constructor and read both as the Key and for cache construction.
        /// </summary>
        private readonly MarketListIdDto _marketListId;

        public MarketListSubscription(ISwanClientContext swanClientContext, ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient, 
            ILightstreamerManager lightstreamerManager,
            MarketListIdDto marketListId)
            : base(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager)
        {
            _marketListId = marketListId;
        }

        /// <summary>
        /// Returns the list identifier DTO itself, not its composite id.
        /// </summary>
        public object Key { get { return _marketListId; } }

        protected override LightstreamerItemCollectionCache<long, MarketSummaryDto> GetMarketsItemCollectionCache()
        {
            // The snapshot URL is derived from the whole list identifier DTO.
            var cacheSnapshotUrl = Configuration.MarketListsClientConfiguration.GetMarketsSnapshotUri(_marketListId);

            // The mask keeps only the low 48 bits of the composite id as the group id, e.g.
            // 0x0001_000000000005 becomes 5.
            var marketListCache = new MarketGroupLightstreamerItemCollectionCache(SwanClientContext, RestAuthenticationClient, LightstreamerManager,
                cacheSnapshotUrl, _marketListId.CompositeId & 0xffffffffffffL,
                Configuration.ClientSettings.CollectionMaxItemUpdatesPerSecond);

            // Each call builds a new cache instance.
            return marketListCache;
        }
    }
}
