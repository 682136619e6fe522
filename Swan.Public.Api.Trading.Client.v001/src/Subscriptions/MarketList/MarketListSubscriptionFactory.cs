/*
 * Creates a market-list subscription for one market list id. It passes along the context,
 * configuration, authentication client and stream manager captured at construction.
 */
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.MarketList
{
    internal class MarketListSubscriptionFactory : ISubscriptionFactory
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly IRestAuthenticationClient _restAuthenticationClient;

        public MarketListSubscriptionFactory(ISwanClientContext swanClientContext, ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _lightstreamerManager = lightstreamerManager;
        }

        /// <summary>
        /// Each call builds a new subscription. Unlike the items factory, this one has no empty-key
        /// branch, and a key that is not a MarketListIdDto makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public ISubscription Create(object key)
        {
            var marketListSubscription = new MarketListSubscription(_swanClientContext, _configuration, _restAuthenticationClient, 
                _lightstreamerManager, (MarketListIdDto)key);

            return marketListSubscription;
        }
    }
}
