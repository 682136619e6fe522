using System;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.MarketLists
{
    /// <summary>
    /// Configuration class for market lists
    /// </summary>
    internal class MarketListsClientConfiguration
    {
        private readonly Uri _baseUri;

        /// <summary>
        /// Instantiates this class
        /// </summary>
        /// <param name="baseUri">uri of the market lists rest api.</param>
        /// <exception cref="ArgumentNullException"><paramref name="baseUri"/> is null.</exception>
        public MarketListsClientConfiguration(Uri baseUri)
        {
            // The relative path follows standard Uri rules. If baseUri has no trailing slash, its
            // last segment is replaced rather than extended.
            _baseUri = new Uri(baseUri, "MarketLists");
        }

        /// <summary>
        /// Gets the snapshot providor uri.
        /// </summary>
        public Uri GetSnapshotUri()
        {
            // The same instance is returned on every call.
            return _baseUri;
        }

        /// <summary>
        /// Gets the snapshot uri for this market id.
        /// </summary>
        /// <param name="id">Market list id</param>
        public Uri GetMarketsSnapshotUri(MarketListIdDto id)
        {
            // Only the low 48 bits of the composite id go into the path. For example, a composite
            // id of 0x100000000002A becomes 42, giving "{base}/42/Markets".
            var result = new Uri(string.Format("{0}/{1}/Markets", _baseUri, (id.CompositeId & 0xFFFFFFFFFFFF)));
            return result;
        }
    }
}
