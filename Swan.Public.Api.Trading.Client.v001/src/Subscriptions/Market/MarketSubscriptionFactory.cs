/*
 * Builds market subscriptions behind the subscription factory interface. The constructor captures
 * the client context, configuration, REST authentication client, Lightstreamer manager and
 * subscription cache. Each Create call passes all five to a new MarketSubscription together with
 * the key, so every call returns a fresh instance. The key arrives as object and is unboxed to
 * int, so callers must pass a boxed int; a key of any other type makes the cast throw.
 */
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.Market
{
    internal class MarketSubscriptionFactory : ISubscriptionFactory
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ISubscriptionCache _subscriptionCache;

        public MarketSubscriptionFactory(
            ISwanClientContext swanClientContext,
            ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager,
            ISubscriptionCache subscriptionCache)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _lightstreamerManager = lightstreamerManager;
            _subscriptionCache = subscriptionCache;
        }

        public ISubscription Create(object key)
        {
            var subscription = new MarketSubscription(_swanClientContext, _configuration, _restAuthenticationClient, _lightstreamerManager, _subscriptionCache, (int)key);
            return subscription;
        }
    }
}
