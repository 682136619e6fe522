/*
 * Holds the trades endpoint, resolved once from the API base URI.
 */
namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    using System;

    internal class TradesClientConfiguration
    {
        public Uri BaseUri { get; set; }

        public TradesClientConfiguration(Uri baseUri)
        {
            // Relative resolution applies: a base ending in "/api/" gives ".../api/Trades", but
            // one ending in "/api" replaces that segment.
            BaseUri = new Uri(baseUri, "Trades");
        }
    }
}
