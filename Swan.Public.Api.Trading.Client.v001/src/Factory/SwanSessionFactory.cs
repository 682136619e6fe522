/*
 * Builds trading API sessions that combine REST clients with Lightstreamer streaming. The
 * constructor fixes one client context (identifier, logging, level, synchronization context) and
 * initialises performance reporting. Each Create call then validates the settings, builds a new
 * Lightstreamer manager and a configuration whose endpoints all derive from one base URI, and
 * wraps them in a RestApiSession. Every session made by one factory shares that same context
 * object.
 */
namespace Swan.Public.Api.Trading.Client.v001.Factory
{
    using System;
    using System.Reflection;
    using System.Threading;

    using Swan.Api.Client;
    using Swan.Api.Client.Instrumentation;
    using Swan.Api.Client.Lightstreamer;
    using Swan.Api.Client.Lightstreamer.Client;
    using Swan.Api.Client.Lightstreamer.Subscriptions;
    using Swan.Public.Api.Trading.Client.v001.Accounts;
    using Swan.Public.Api.Trading.Client.v001.AccountHistory;
    using Swan.Public.Api.Trading.Client.v001.Authentication;
    using Swan.Public.Api.Trading.Client.v001.FinancialProfile;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers;
    using Swan.Public.Api.Trading.Client.v001.MarketLists;
    using Swan.Public.Api.Trading.Client.v001.MarketOrders;
    using Swan.Public.Api.Trading.Client.v001.Markets;
    using Swan.Public.Api.Trading.Client.v001.Orders;
    using Swan.Public.Api.Trading.Client.v001.Prices;
    using Swan.Public.Api.Trading.Client.v001.Session;
    using Swan.Public.Api.Trading.Client.v001.Trades;
    using Lightstreamer.KeyParsing;
    using ISwanClientContext = Swan.Public.Api.Trading.Client.v001.ISwanClientContext;

    public class SwanSessionFactory
    {
        /// <summary>
        /// Handed to every session, manager, connection factory and listener factory this instance
        /// creates.
        /// </summary>
        private readonly ISwanClientContext _swanClientContext;

        public SwanSessionFactory(string clientIdentifier = null, ILogging logging = null, LoggingLevel loggingLevel = LoggingLevel.Verbose, SynchronizationContext synchronizationContext = null)
        {
            if (clientIdentifier == null)
            {
                // GetCallingAssembly returns the assembly whose code called this constructor, so
                // the default identifier is that assembly's full name, including version and
                // culture.
                var asm = Assembly.GetCallingAssembly();
                clientIdentifier = asm.FullName;
            }

            if (synchronizationContext == null)
            {
                // This falls back to the constructing thread's context, which can itself be null,
                // for example in a console application or on a thread-pool thread.
                synchronizationContext = SynchronizationContext.Current;
            }

            _swanClientContext = new TradingClientContext(clientIdentifier, logging, loggingLevel, synchronizationContext);
            // Runs on every factory construction and receives the same logging object, which may
            // be null.
            PerformanceReporter.Init(logging);
        }

        public ISwanSession Create(string baseUriString, ClientSettings clientSettings = null)
        {
            // Null, empty and whitespace-only strings are all rejected with ArgumentNullException.
            if (String.IsNullOrWhiteSpace(baseUriString))
            {
                throw new ArgumentNullException("baseUriString");
            }

            // A null argument gets default settings. The object passed in is the same instance
            // handed to the connection factory and the configuration, so callers who reuse one
            // ClientSettings share it across sessions.
            if (clientSettings == null)
            {
                clientSettings = new ClientSettings();
            }

            // Validation happens before any manager, URI or session is built, so bad settings fail
            // before anything is created.
            clientSettings.Validate();

            // Each Create call makes its own manager, so no two sessions share one.
            var lightstreamerManager = CreateLightstreamerManager(clientSettings);
            var configuration = GetConfiguration(baseUriString, clientSettings);
            var session = new RestApiSession(_swanClientContext, configuration, lightstreamerManager);

            return session;
        }

        private static ApiClientConfiguration GetConfiguration(string baseUriString, ClientSettings clientSettings)
        {
            // The Uri constructor throws UriFormatException for a relative or malformed string.
            // All ten area configurations receive this same base URI and derive their own
            // endpoints from it.
            var baseUri = new Uri(baseUriString);
            var authenticationClientConfiguration = new AuthenticationClientConfiguration(baseUri);
            var accountClientConfiguration = new AccountClientConfiguration(baseUri);
            var accountHistoryClientConfiguration = new AccountHistoryClientConfiguration(baseUri);
            var marketListsClientConfiguration = new MarketListsClientConfiguration(baseUri);
            var marketClientConfiguration = new MarketsClientConfiguration(baseUri);
            var pricesClientConfiguration = new PricesClientConfiguration(baseUri);
            var marketOrdersClientConfiguration = new MarketOrdersClientConfiguration(baseUri);
            var tradesClientConfiguration = new TradesClientConfiguration(baseUri);
            var ordersClientConfiguration = new OrdersClientConfiguration(baseUri);
            var financialProfileClientConfiguration = new FinancialProfileClientConfiguration(baseUri);

            var apiClientConfiguration = new ApiClientConfiguration(
                baseUri,
                authenticationClientConfiguration,
                accountClientConfiguration,
                accountHistoryClientConfiguration,
                marketListsClientConfiguration,
                marketClientConfiguration,
                pricesClientConfiguration,
                marketOrdersClientConfiguration,
                tradesClientConfiguration,
                ordersClientConfiguration,
                financialProfileClientConfiguration,
                clientSettings);

            return apiClientConfiguration;
        }

        /// <summary>
        /// Wires a connection factory, key parser and table-listener factory into one manager, all
        /// using this factory's client context.
        /// </summary>
        private ILightstreamerManager CreateLightstreamerManager(ClientSettings clientSettings)
        {
            var lsClientConnectionFactory = new LsClientConnectionFactory(_swanClientContext, clientSettings);
            var lightstreamerManager = new LightstreamerManager(_swanClientContext, new LightstreamerKeyParser(), new LsHandyTableListenerFactory(_swanClientContext), lsClientConnectionFactory);
            return lightstreamerManager;
        }
    }
}
