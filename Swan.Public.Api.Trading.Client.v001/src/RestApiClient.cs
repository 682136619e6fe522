using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Swan.Api.Client;
using Swan.Api.Client.Exceptions;
using Swan.Api.Client.Instrumentation;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.FinancialProfile;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.MarketLists;
using Swan.Public.Api.Trading.Client.v001.MarketOrders;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.Market;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001
{
    /// <summary>
    ///     Rest API Client for the Trading API
    /// </summary>
    internal class RestApiClient : ISwanClient, IDisposable
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly ILightstreamerManager _lightstreamerManager;
        private readonly SubscriptionCache _subscriptionCache;
        private bool _isDisposed;

        private MarketOrderBookingResponseLightstreamerItemCollectionCache _marketOrderBookingResponseLightstreamerItemCollectionCache;
        private TradeBookingResponseLightstreamerItemCollectionCache _tradeBookingResponseLightstreamerItemCollectionCache;
        private OrderBookingResponseLightstreamerItemCollectionCache _orderBookingResponseLightstreamerItemCollectionCache;
        private OrderEditingResponseLightstreamerItemCollectionCache _orderEditingResponseLightstreamerItemCollectionCache;
        private OrderCancellingResponseLightstreamerItemCollectionCache _orderCancellingResponseLightstreamerItemCollectionCache;
        
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="swanClientContext">An instance of <see cref="ISwanClientContext"/></param>
        /// <param name="configuration">An instance of <see cref="ApiClientConfiguration"/></param>
        /// <param name="restAuthenticationClient">An instance of <see cref="IRestAuthenticationClient"/></param>
        /// <param name="lightstreamerManager">An instance of <see cref="ILightstreamerManager"/></param>
        public RestApiClient(ISwanClientContext swanClientContext, ApiClientConfiguration configuration, IRestAuthenticationClient restAuthenticationClient, ILightstreamerManager lightstreamerManager)
        {
            // Must be assigned before EnsureBookingResponseCollectionCachesInitialized runs below,
            // because each cache is built with RestAuthenticationClient.AgentId.
            RestAuthenticationClient = restAuthenticationClient;
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _lightstreamerManager = lightstreamerManager;
            // One subscription cache is shared by the market lists, trades and orders clients and
            // by the response handlers, so it has to exist before any of them is built.
            _subscriptionCache = new SubscriptionCache(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager);
            MarketLists = new MarketLists.MarketListsClient(swanClientContext, configuration, restAuthenticationClient, _subscriptionCache);
            OpenTrades = new Trades.TradesClient(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager, _subscriptionCache);
            OpenOrders = new Orders.OrdersClient(swanClientContext, configuration, restAuthenticationClient, lightstreamerManager, _subscriptionCache);
            // Creates all five response caches eagerly, so responses start flowing to market
            // subscriptions as soon as the client is constructed.
            EnsureBookingResponseCollectionCachesInitialized();
        }

        /// <summary>
        ///     Destructor
        /// </summary>
        ~RestApiClient()
        {
        }

        #region IClient Implementation

        /// <summary>
        ///     A Rest Authentication Client.
        /// </summary>
        public IRestAuthenticationClient RestAuthenticationClient { get; private set; }

        /// <summary>
        ///     The Order settings
        /// </summary>
        public OrderSettingsDto OrderSettings
        {
            // Read from the trading account on every access rather than copied at construction, so
            // it reflects whatever the authentication client currently holds.
            get { return RestAuthenticationClient.TradingAccount.OrderSettings; }
        }

        /// <summary>
        ///     The Limited risk settings
        /// </summary>
        public LimitedRiskSettingsDto LimitedRiskSettings
        {
            // Read from the trading account on every access, like OrderSettings.
            get { return RestAuthenticationClient.TradingAccount.LimitedRiskSettings; }
        }

        /// <summary>
        /// Get Market
        /// </summary>
        /// <param name="marketId">The Market Id</param>
        /// <exception cref="MarketNotFoundException"></exception>
        public IMarket GetMarket(int marketId)
        {
            try
            {
                var subscription = _subscriptionCache.GetSubscription<IMarketSubscription>(marketId);
                // Takes the same lock the booking, editing and cancelling handlers hold while
                // dispatching, so Market is read between responses rather than during one.
                lock (subscription)
                {
                    return subscription.Market;
                }
            }
            catch (ClientException ex)
            {
                // Only a 404 from the service becomes MarketNotFoundException carrying the id.
                // Every other ClientException is rethrown unchanged.
                if (ex.StatusCode == HttpStatusCode.NotFound)
                    throw new MarketNotFoundException("Market not found and may have been removed", marketId);
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Search Markets
        /// </summary>
        /// <param name="criteria">The criteria to use to search for Markets</param>
        public IList<MarketSearchResultDto> SearchMarkets(MarketSearchCriteria criteria)
        {
            var name = criteria.Name;
            // A null name becomes an empty query value. The name is escaped, so for example "a
            // b&c" is sent as "?name=a%20b%26c" and cannot add extra query parameters.
            var uri = new Uri($"{_configuration.MarketsClientConfiguration.BaseUri}?name={Uri.EscapeDataString(name ?? string.Empty)}");
            _swanClientContext.Log(LoggingLevel.Information, "Searching for Markets with Names containing {0}", name);
            var response = RestAuthenticationClient.Get<ApiResponseDto<List<MarketSearchResultDto>>>(uri);

            var markets = response.Content;

            // Counts the list returned by the service; the same list is returned to the caller
            // without being filtered.
            _swanClientContext.Log(LoggingLevel.Information, "Market Search returned {0} Markets", markets.Count());

            return markets;

        }

        /// <summary>
        /// Market Lists
        /// </summary>
        public MarketLists.IMarketLists MarketLists { get; private set; }

        /// <summary>
        /// Open Trades
        /// </summary>
        public Trades.ITrades OpenTrades { get; private set; }
        
        /// <summary>
        /// Open Orders
        /// </summary>
        public Orders.IOrders OpenOrders { get; private set; }

        /// <summary>
        /// Get the <see cref="ISpreadProfileService"/> from <see cref="RestAuthenticationClient"/>
        /// </summary>
        public ISpreadProfileService SpreadProfileService
        {
            // Passed straight through from the authentication client; this class holds no
            // reference of its own.
            get { return RestAuthenticationClient.SpreadProfileService; }
        }

        /// <summary>
        /// Get the <see cref="IMarginProfileService"/> from <see cref="RestAuthenticationClient"/>
        /// </summary>
        public IMarginProfileService MarginProfileService
        {
            get { return RestAuthenticationClient.MarginProfileService; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Ensure <see cref="MarketOrderBookingResponse"/>, <see cref="TradeBookingResponse"/> and <see cref="OrderBookingResponse"/> collection caches are initialized
        /// </summary>
        internal void EnsureBookingResponseCollectionCachesInitialized()
        {
            // Dispose nulls the cache fields. Without this check, a call after Dispose would see
            // them null, build fresh caches and attach handlers to a client that is already torn
            // down.
            if (_isDisposed)
            {
                throw new ObjectDisposedException("Client has been disposed");
            }

            #region MarketOrderBookingResponses

            // The null checks make this method idempotent. Calling it again neither replaces a
            // live cache nor attaches a second handler, which would dispatch every response twice.
            if (_marketOrderBookingResponseLightstreamerItemCollectionCache == null)
            {
                _marketOrderBookingResponseLightstreamerItemCollectionCache = new MarketOrderBookingResponseLightstreamerItemCollectionCache(
                    _swanClientContext,
                    _lightstreamerManager,
                    RestAuthenticationClient.AgentId,
                    _configuration.ClientSettings.CollectionMaxItemUpdatesPerSecond
                );

                // Attached only here, once per cache instance. Dispose detaches it before
                // disposing the cache.
                _marketOrderBookingResponseLightstreamerItemCollectionCache.CollectionChanged += OnMarketOrderBookingResponseCollectionChanged;
            }

            #endregion

            #region TradeBookingResponses

            if (_tradeBookingResponseLightstreamerItemCollectionCache == null)
            {
                _tradeBookingResponseLightstreamerItemCollectionCache = new TradeBookingResponseLightstreamerItemCollectionCache(
                    _swanClientContext,
                    _lightstreamerManager,
                    RestAuthenticationClient.AgentId,
                    _configuration.ClientSettings.CollectionMaxItemUpdatesPerSecond);

                _tradeBookingResponseLightstreamerItemCollectionCache.CollectionChanged += OnTradeBookingResponseCollectionChanged;
            }

            #endregion

            #region OrderBookingResponses

            if (_orderBookingResponseLightstreamerItemCollectionCache == null)
            {
                _orderBookingResponseLightstreamerItemCollectionCache = new OrderBookingResponseLightstreamerItemCollectionCache(
                    _swanClientContext,
                    _lightstreamerManager,
                    RestAuthenticationClient.AgentId,
                    _configuration.ClientSettings.CollectionMaxItemUpdatesPerSecond);

                _orderBookingResponseLightstreamerItemCollectionCache.CollectionChanged += OnOrderBookingResponseCollectionChanged;
            }

            #endregion

            #region OrderEditingResponses

            if (_orderEditingResponseLightstreamerItemCollectionCache == null)
            {
                _orderEditingResponseLightstreamerItemCollectionCache = new OrderEditingResponseLightstreamerItemCollectionCache(
                    _swanClientContext,
                    _lightstreamerManager,
                    RestAuthenticationClient.AgentId,
                    _configuration.ClientSettings.CollectionMaxItemUpdatesPerSecond);

                _orderEditingResponseLightstreamerItemCollectionCache.CollectionChanged += OnOrderEditingResponseCollectionChanged;
            }

            #endregion

            #region OrderCancellingResponse

            if (_orderCancellingResponseLightstreamerItemCollectionCache == null)
            {
                _orderCancellingResponseLightstreamerItemCollectionCache = new OrderCancellingResponseLightstreamerItemCollectionCache(
                    _swanClientContext,
                    _lightstreamerManager,
                    RestAuthenticationClient.AgentId,
                    _configuration.ClientSettings.CollectionMaxItemUpdatesPerSecond);

                _orderCancellingResponseLightstreamerItemCollectionCache.CollectionChanged += OnOrderCancellingResponseCollectionChanged;
            }

            #endregion
        }

        #endregion

        #region Event Handlers

        #region MarketOrderBookingResponse

        private void OnMarketOrderBookingResponseCollectionChanged(object sender, ItemCollectionChangedEventArgs<MarketOrderBookingResponseDto> itemCollectionChangedEventArgs)
        {
            var item = itemCollectionChangedEventArgs.Item;
            // Resolved through the cache by market id, so a response for a market with no live
            // subscription goes through the same lookup path as GetMarket.
            var subscription = _subscriptionCache.GetSubscription<IMarketSubscription>(item.MarketId);

            // Each response is routed by its MarketId to that market's subscription. The lock is
            // taken on the same instance GetMarket locks, so a reader never sees the market in the
            // middle of a response being applied.
            lock (subscription)
            {
                var args = new MarketOrderBookingResponseEventArgs(item);
                subscription.OnMarketOrderBookingResponseReceived(args);
                // Hands the subscription back to the cache, pairing the GetSubscription call
                // above. It runs inside the lock, after the response has been dispatched.
                _subscriptionCache.ReturnSubscription(subscription);
            }
        }

        #endregion

        #region TradeBookingResponse

        private void OnTradeBookingResponseCollectionChanged(object sender, ItemCollectionChangedEventArgs<TradeBookingResponseDto> itemCollectionChangedEventArgs)
        {
            var item = itemCollectionChangedEventArgs.Item;
            var subscription = _subscriptionCache.GetSubscription<IMarketSubscription>(item.MarketId);

            lock (subscription)
            {
                var args = new TradeBookingResponseEventArgs(item);
                subscription.OnTradeBookingResponseReceived(args);
                _subscriptionCache.ReturnSubscription(subscription);
            }
        }

        #endregion

        #region OrderBookingResponse

        private void OnOrderBookingResponseCollectionChanged(object sender, ItemCollectionChangedEventArgs<OrderBookingResponseDto> itemCollectionChangedEventArgs)
        {
            var item = itemCollectionChangedEventArgs.Item;
            var subscription = _subscriptionCache.GetSubscription<IMarketSubscription>(item.MarketId);

            lock (subscription)
            {
                var args = new OrderBookingResponseEventArgs(item);
                subscription.OnOrderBookingResponseReceived(args);
                _subscriptionCache.ReturnSubscription(subscription);
            }
        }

        #endregion

        #region OrderEditingResponse

        private void OnOrderEditingResponseCollectionChanged(object sender, ItemCollectionChangedEventArgs<OrderEditingResponseDto> itemCollectionChangedEventArgs)
        {
            var item = itemCollectionChangedEventArgs.Item;
            var subscription = _subscriptionCache.GetSubscription<IMarketSubscription>(item.MarketId);

            lock (subscription)
            {
                var args = new OrderEditingResponseEventArgs(item);
                subscription.OnOrderEditingResponseReceived(args);
                _subscriptionCache.ReturnSubscription(subscription);
            }
        }

        #endregion

        #region OrderCancellingResponse

        private void OnOrderCancellingResponseCollectionChanged(object sender, ItemCollectionChangedEventArgs<OrderCancellingResponseDto> itemCollectionChangedEventArgs)
        {
            var item = itemCollectionChangedEventArgs.Item;
            var subscription = _subscriptionCache.GetSubscription<IMarketSubscription>(item.MarketId);

            lock (subscription)
            {
                var args = new OrderCancellingResponseEventArgs(item);
                subscription.OnOrderCancellingResponseReceived(args);
                _subscriptionCache.ReturnSubscription(subscription);
            }
        }

        #endregion

        #endregion

        #region IDispose Implementation

        /// <summary>
        ///     Event raised just before the client is disposed.
        /// </summary>
        public event EventHandler ClientDisposing;

        /// <summary>
        ///     Executed just before the client is disposed
        /// </summary>
        private void OnClientDisposing()
        {
            // Copying to a local means a listener that unsubscribes between the null check and the
            // call cannot cause a NullReferenceException.
            var handler = ClientDisposing;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        ///     Dispose any resources such as subscriptions etc...
        /// </summary>
        public void Dispose()
        {
            // A second Dispose is a no-op and does not raise ClientDisposing again.
            if (_isDisposed)
            {
                return;
            }

            // Raised first, while every member is still live, so listeners can still use the
            // client.
            OnClientDisposing();

            if (MarketLists != null)
            {
                MarketLists.Dispose();
                MarketLists = null;
            }

            if (OpenTrades != null)
            {
                OpenTrades.Dispose();
                OpenTrades = null;
            }

            if (OpenOrders != null)
            {
                OpenOrders.Dispose();
                OpenOrders = null;
            }

            // Each handler is detached before its cache is disposed, so no response reaches this
            // client during or after teardown. The field is then nulled so a repeated Dispose
            // skips it.
            if (_marketOrderBookingResponseLightstreamerItemCollectionCache != null)
            {
                _marketOrderBookingResponseLightstreamerItemCollectionCache.CollectionChanged -= OnMarketOrderBookingResponseCollectionChanged;
                _marketOrderBookingResponseLightstreamerItemCollectionCache.Dispose();
                _marketOrderBookingResponseLightstreamerItemCollectionCache = null;
            }

            if (_tradeBookingResponseLightstreamerItemCollectionCache != null)
            {
                _tradeBookingResponseLightstreamerItemCollectionCache.CollectionChanged -= OnTradeBookingResponseCollectionChanged;
                _tradeBookingResponseLightstreamerItemCollectionCache.Dispose();
                _tradeBookingResponseLightstreamerItemCollectionCache = null;
            }

            if (_orderBookingResponseLightstreamerItemCollectionCache != null)
            {
                _orderBookingResponseLightstreamerItemCollectionCache.CollectionChanged -= OnOrderBookingResponseCollectionChanged;
                _orderBookingResponseLightstreamerItemCollectionCache.Dispose();
                _orderBookingResponseLightstreamerItemCollectionCache = null;
            }

            if (_orderEditingResponseLightstreamerItemCollectionCache != null)
            {
                _orderEditingResponseLightstreamerItemCollectionCache.CollectionChanged -= OnOrderEditingResponseCollectionChanged;
                _orderEditingResponseLightstreamerItemCollectionCache.Dispose();
                _orderEditingResponseLightstreamerItemCollectionCache = null;
            }

            if (_orderCancellingResponseLightstreamerItemCollectionCache != null)
            {
                _orderCancellingResponseLightstreamerItemCollectionCache.CollectionChanged -= OnOrderCancellingResponseCollectionChanged;
                _orderCancellingResponseLightstreamerItemCollectionCache.Dispose();
                _orderCancellingResponseLightstreamerItemCollectionCache = null;
            }

            // Disposed last. The child clients and the response handlers all use this cache, and
            // by this point every one of them has been disposed or detached.
            _subscriptionCache.Dispose();

            // Set only after every step has finished. If a step throws, a later Dispose call runs
            // again and skips the members already nulled.
            _isDisposed = true;
        }

        #endregion
    }
}
