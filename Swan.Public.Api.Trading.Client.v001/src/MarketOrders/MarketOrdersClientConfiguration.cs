/*
 * Derives the market orders endpoint by resolving the relative path "MarketOrders" against the API
 * base URI.
 */
using System;

namespace Swan.Public.Api.Trading.Client.v001.MarketOrders
{
    internal class MarketOrdersClientConfiguration
    {
        public Uri BaseUri { get; set; }

        public MarketOrdersClientConfiguration(Uri baseUri)
        {
            // Uri resolution keeps the full base path only if it ends with a slash: a base path of
            // /api/ gives /api/MarketOrders, but /api gives /MarketOrders.
            BaseUri = new Uri(baseUri, "MarketOrders");
        }
    }
}
