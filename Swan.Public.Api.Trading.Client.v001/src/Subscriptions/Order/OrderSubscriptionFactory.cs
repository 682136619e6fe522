/*
 * Builds order subscriptions behind the subscription factory interface. The constructor captures
 * the client context, configuration, REST authentication client, Lightstreamer manager and
 * subscription cache. Each Create call hands all five to a new OrderSubscription together with the
 * key, so every call returns a fresh instance. The key arrives as object and is cast to
 * InstructionIdentifierDto, so it must be that instruction identifier; a key of another type makes
 * the cast throw InvalidCastException.
 */
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.Order
{
    internal class OrderSubscriptionFactory : ISubscriptionFactory
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly ISubscriptionCache _subscriptionCache;
        private readonly IRestAuthenticationClient _restAuthenticationClient;

        public OrderSubscriptionFactory(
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
            var subscription = new OrderSubscription(_swanClientContext, _configuration, _restAuthenticationClient, _lightstreamerManager, _subscriptionCache, (InstructionIdentifierDto)key);
            return subscription;
        }
    }
}
