using System;

namespace Swan.Public.Api.Trading.Client.v001.Prices
{
    /// <summary>
    /// Configuration class for price clients
    /// </summary>
    internal class PricesClientConfiguration
    {
        /// <summary>
        /// Instantiates this class
        /// </summary>
        /// <param name="baseUri">uri of the prices rest api.</param>
        /// <exception cref="ArgumentNullException"><paramref name="baseUri"/> is null.</exception>
        internal PricesClientConfiguration(Uri baseUri)
        {
            // BaseUri has a public setter, so it can later be replaced with a value not ending in
            // "Prices".
            BaseUri = new Uri(baseUri, "Prices");
        }

        /// <summary>
        /// The base uri of the prices rest api
        /// </summary>
        public Uri BaseUri { get; set; }
    }
}
