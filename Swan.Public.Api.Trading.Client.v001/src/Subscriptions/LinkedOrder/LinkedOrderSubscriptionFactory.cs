/*
 * Creates linked order subscriptions from an untyped key and hands each one the shared
 * collaborators captured at construction. Create builds a new instance on every call and does no
 * lookup of its own; it serves as the ISubscriptionFactory for keys of type LinkedOrderId.
 */
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.LinkedOrder
{
    /// <summary>
    /// Factory for the retrieval of linked order subscriptions.
    /// </summary>
    internal class LinkedOrderSubscriptionFactory : ISubscriptionFactory
    {
        /// <summary>
        /// Held only to be passed unchanged to every subscription that Create builds.
        /// </summary>
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly ISubscriptionCache _subscriptionCache;
        private readonly IRestAuthenticationClient _restAuthenticationClient;

        public LinkedOrderSubscriptionFactory(ISwanClientContext swanClientContext, ApiClientConfiguration configuration, IRestAuthenticationClient restAuthenticationClient, ILightstreamerManager lightstreamerManager, ISubscriptionCache subscriptionCache)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _lightstreamerManager = lightstreamerManager;
            _subscriptionCache = subscriptionCache;
        }

        public ISubscription Create(object key)
        {
            // The key must be a LinkedOrderId; a non-null key of any other type makes the cast
            // throw before a subscription exists.
            var subscription = new LinkedOrderSubscription(_swanClientContext, _configuration, _restAuthenticationClient, _lightstreamerManager, _subscriptionCache, (LinkedOrderId)key);
            return subscription;
        }
    }
}
