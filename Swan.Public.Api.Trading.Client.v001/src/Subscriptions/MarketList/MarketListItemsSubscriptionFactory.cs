/*
 * Creates market-list subscriptions for an explicit array of market ids. It holds the shared
 * context, configuration, authentication client and stream manager, and every subscription it
 * creates receives them.
 */
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.MarketList
{
    internal class MarketListItemsSubscriptionFactory : ISubscriptionFactory
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly IRestAuthenticationClient _restAuthenticationClient;

        public MarketListItemsSubscriptionFactory(ISwanClientContext swanClientContext, ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _lightstreamerManager = lightstreamerManager;
        }

        public ISubscription Create(object key)
        {
            // A key of any type other than long[] throws InvalidCastException, while a null key
            // casts to null.
            var marketIds = (long[])key;

            // A null or zero-length id array gets an empty subscription that carries the same
            // array, so no cache is built. Any other array, for example {1, 2}, gets a new
            // streaming subscription.
            if (marketIds == null || marketIds.Length == 0)
            {
                return new EmptyMarketListItemsSubscription(marketIds);
            }

            var marketListSubscription = new MarketListItemsSubscription(_swanClientContext, _configuration, _restAuthenticationClient,
                _lightstreamerManager, marketIds);

            return marketListSubscription;
        }
    }
}
