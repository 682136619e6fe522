/*
 * Derives the orders endpoint by resolving the relative path "Orders" against the API base URI.
 */
using System;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
    internal class OrdersClientConfiguration
    {
        public Uri BaseUri { get; set; }

        public OrdersClientConfiguration(Uri baseUri)
        {
            // Relative resolution replaces the base's last path segment unless the base ends with
            // a slash.
            BaseUri = new Uri(baseUri, "Orders");
        }
    }
}
