using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.Trade
{
    /// <summary>
    /// Builds trade subscriptions keyed by an instruction identifier. Each one shares the same
    /// context, configuration, authentication client, streaming manager and cache.
    /// </summary>
    internal class TradeSubscriptionFactory : ISubscriptionFactory
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly ISubscriptionCache _subscriptionCache;
        private readonly IRestAuthenticationClient _restAuthenticationClient;

        public TradeSubscriptionFactory(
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

        /// <summary>
        /// The key must be an InstructionIdentifierDto, or the cast throws InvalidCastException.
        /// </summary>
        public ISubscription Create(object key)
        {
            var subscription = new TradeSubscription(_swanClientContext, _configuration, _restAuthenticationClient, _lightstreamerManager, _subscriptionCache, (InstructionIdentifierDto)key);
            return subscription;
        }
    }
}
