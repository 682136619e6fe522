/*
 * Subscribes to market summaries for a fixed set of market ids. It gives the generic market-list
 * base an item cache built from the markets base URI, these ids and the collection update-rate
 * setting.
 */
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.MarketList
{
    internal class MarketListItemsSubscription : MarketListSubscriptionBase, IMarketListItemsSubscription
    {
        private readonly long[] _marketIds;

        public MarketListItemsSubscription(ISwanClientContext swanClientContext, ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient, ILightstreamerManager lightstreamerManager, long[] marketIds)
            : base(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager)
        {
            _marketIds = marketIds;
        }

        /// <summary>
        /// Returns the very array passed to the constructor, not a copy.
        /// </summary>
        public object Key { get { return _marketIds; } }

        protected override LightstreamerItemCollectionCache<long, MarketSummaryDto> GetMarketsItemCollectionCache()
        {
            // The {0} stays a literal format placeholder here, so a base of X becomes X/{0}.
            var cacheSnapshotUrl = Configuration.MarketsClientConfiguration.BaseUri + "/{0}";

            var marketsCache = new MarketItemsLightstreamerItemCollectionCache(SwanClientContext, RestAuthenticationClient, 
                LightstreamerManager, cacheSnapshotUrl, _marketIds,
                Configuration.ClientSettings.CollectionMaxItemUpdatesPerSecond);

            return marketsCache;
        }
    }
}
