/*
 * Keeps a collection of market summaries for a fixed list of market ids, keyed by market id. The
 * base cache first loads a snapshot through a provider that fetches each market with its own REST
 * call, then applies streaming updates from a merged item subscription to the market-summary group
 * for the same ids. When released, the subscription is handed back to the manager under the same
 * group type it was obtained with.
 */
namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Swan.Api.Client;
    using Swan.Api.Client.Instrumentation;
    using Swan.Api.Client.Lightstreamer;
    using Swan.Api.Client.Lightstreamer.Subscriptions;
    using Swan.Api.Model;
    using Swan.Public.Api.Trading.Client.v001.Authentication;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Subscriptions;
    using Swan.Public.Api.Trading.Model.v001;
    using ISwanClientContext = Swan.Public.Api.Trading.Client.v001.ISwanClientContext;

    internal class MarketItemsLightstreamerItemCollectionCache : LightstreamerItemCollectionCache<long, MarketSummaryDto>
    {
        private readonly long[] _marketIds;

        /// <summary>
        /// A group id of 0 is passed because this cache subscribes by item ids, not by group. The
        /// provider and this cache hold the same ids array, so changes to it affect both.
        /// </summary>
        public MarketItemsLightstreamerItemCollectionCache(ISwanClientContext swanClientContext, IRestAuthenticationClient restAuthenticationClient, ILightstreamerManager lightstreamerManager, string getMarketUriFormat, long[] marketIds, double maxItemUpdatesPerSecond)
            : base(swanClientContext, lightstreamerManager, new MarketRestItemsSnapshotProvider(swanClientContext, restAuthenticationClient, getMarketUriFormat, marketIds), 0, maxItemUpdatesPerSecond)
        {
            _marketIds = marketIds;
        }

        protected override ILsSubscription<MarketSummaryDto> GetSubscription()
        {
            var subscription = LightstreamerManager.GetMergedItemsSubscription(
                GroupType.PublicApiV1MarketSummary,
                _marketIds,
                GroupType.PublicApiV1MarketSummary.ToString(),
                new MarketSummaryDeserializer(),
                MaxItemUpdatesPerSecond);

            return subscription;
        }

        protected override long GetCacheKey(MarketSummaryDto item)
        {
            return item.Id;
        }

        protected override void ReturnSubscription()
        {
            // Clearing the field after returning it makes later calls do nothing, so one
            // subscription is never returned twice.
            if (Subscription != null)
            {
                LightstreamerManager.ReturnMergedItemsSubscription(Subscription, GroupType.PublicApiV1MarketSummary);
                Subscription = null;
            }
        }
    }

    internal class MarketRestItemsSnapshotProvider : ISnapshotProvider<MarketSummaryDto>
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly string _getMarketUriFormat;
        private readonly long[] _marketIds;

        public MarketRestItemsSnapshotProvider(ISwanClientContext swanClientContext, IRestAuthenticationClient restAuthenticationClient, string getMarketUriFormat, long[] marketIds)
        {
            _swanClientContext = swanClientContext;
            _restAuthenticationClient = restAuthenticationClient;
            _getMarketUriFormat = getMarketUriFormat;
            _marketIds = marketIds;
        }

        public IEnumerable<ApiResponseDto<MarketSummaryDto>> GetSnapshot()
        {
            _swanClientContext.Log(LoggingLevel.Verbose, "GetSnapshot() for Markets: " + string.Join(", ", _marketIds));
            var snapshot = new List<ApiResponseDto<MarketSummaryDto>>(_marketIds.Length);

            // Makes one GET per id, in array order. For example, ids {5, 9} give two requests,
            // each URI built by putting the id into the format string, and a two-item list. An
            // empty array yields an empty list, and an exception from any request propagates
            // without returning partial results.
            foreach (var marketId in _marketIds)
            {
                var uri = new Uri(string.Format(_getMarketUriFormat, marketId));
                var singleResult = _restAuthenticationClient.Get<ApiResponseDto<MarketSummaryDto>>(uri);
                snapshot.Add(singleResult);
            }

            _swanClientContext.Log(LoggingLevel.Verbose, "GetSnapshot() finished with {0} items", snapshot.Count);

            return snapshot;
        }
    }
}
