/*
 * Holds the markets endpoint address, derived from the client's base address.
 */
using System;

namespace Swan.Public.Api.Trading.Client.v001.Markets
{
    internal class MarketsClientConfiguration
    {
        public Uri BaseUri { get; set; }

        public MarketsClientConfiguration(Uri baseUri)
        {
            // Relative resolution: a base ending in a slash gets Markets appended, but without the
            // trailing slash, Markets replaces the last path segment.
            BaseUri = new Uri(baseUri, "Markets");
        }
    }
}
