/*
 * Supplies the markets for a custom market list that is made up of a fixed set of market ids. The
 * base is built with the custom list id, an empty name and false. GetMarkets fetches each id with
 * its own request to the markets REST endpoint and skips any id the server reports as not found.
 * It returns the unwrapped summaries in the order of the id array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Swan.Api.Client;
using Swan.Api.Client.Exceptions;
using Swan.Api.Client.Instrumentation;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.MarketLists
{
    /// <summary>
    /// Market list client for a specified set of market ids
    /// </summary>
    internal class MarketIdsMarketListClient : MarketItemsMarketListClient
    {
        /// <summary>
        /// The array is stored as given, not copied, so later changes the caller makes to it affect
        /// later fetches.
        /// </summary>
        private readonly int[] _marketIds;

        /// <summary>
        /// Instantiates this class.
        /// </summary>
        internal MarketIdsMarketListClient(
            ISwanClientContext swanClientContext,
            ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ISubscriptionCache subscriptionCache,
            int[] marketIds) : base(swanClientContext, MarketListIdDto.CustomMarketListId, string.Empty, false, configuration, restAuthenticationClient, subscriptionCache)
        {
            _marketIds = marketIds;
        }

        /// <summary>
        /// Gets the market summary for the markets in marketId from the rest api
        /// </summary>
        /// <returns><see cref="List{MarketSummaryDto}"/></returns>
        protected override List<MarketSummaryDto> GetMarkets()
        {
            SwanClientContext.Log(LoggingLevel.Information, "Retrieving Markets with Ids {0}", string.Join(", ", _marketIds));

            // Builds a format template, so for id 401 the request goes to BaseUri followed by
            // "/401".
            var baseAddress = Configuration.MarketsClientConfiguration.BaseUri + "/{0}";
            // The capacity is the number of ids, which is the most this can return.
            var markets = new List<ApiResponseDto<MarketSummaryDto>>(_marketIds.Length);
            foreach (var marketId in _marketIds)
            {
                var address = new Uri(string.Format(baseAddress, marketId));
                try
                {
                    var market = RestAuthenticationClient.Get<ApiResponseDto<MarketSummaryDto>>(address);
                    markets.Add(market);
                }
                catch (ClientException ex)
                {
                    // Only a 404 is swallowed, so that market simply drops out of the result; any
                    // other status propagates and abandons the whole fetch, discarding markets
                    // already loaded.
                    if (ex.StatusCode != HttpStatusCode.NotFound)
                    {
                        throw;
                    }
                }
            }

            // The count can be lower than the number of ids; for example, five ids with one 404
            // logs 4.
            SwanClientContext.Log(LoggingLevel.Information, "Market Retrieval returned {0} Markets", markets.Count);
            // Unwraps each response envelope, so callers receive plain summaries.
            return markets.Select(i => i.Content).ToList();
        }
    }
}
