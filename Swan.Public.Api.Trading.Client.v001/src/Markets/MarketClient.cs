using Swan.Api.Client;
using Swan.Api.Client.Exceptions;
using Swan.Api.Client.Instrumentation;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.EditableModel.Booking;
using Swan.Public.Api.Trading.Client.v001.MarketOrders;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.Market;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;
using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Client.v001.Markets
{
    using System;
    using System.Linq;
    using System.Net;
    using v001;

    internal partial class MarketClient : MarketDto, IMarket
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly object _instanceLocker = new object();
        private readonly ApiClientConfiguration _configuration;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ISubscriptionCache _subscriptionCache;
        private IMarketSubscription _marketSubscription;

        internal MarketClient(ISwanClientContext swanClientContext, MarketDto market, ApiClientConfiguration configuration, IRestAuthenticationClient restAuthenticationClient, ISubscriptionCache subscriptionCache, IMarketSubscription marketSubscription)
            : base(market)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _subscriptionCache = subscriptionCache;
            _marketSubscription = marketSubscription;
        }

        /// <summary>
        /// Booking needs both the account's trade permission and the market's own flag.
        /// CanPlaceOrder and CanPlaceLinkedOrder below combine the same way.
        /// </summary>
        public override bool CanBookTrade => _restAuthenticationClient.CanTrade && base.CanBookTrade;

        public override bool CanPlaceOrder => _restAuthenticationClient.CanPlaceOrder && base.CanPlaceOrder;

        public override bool CanPlaceLinkedOrder => _restAuthenticationClient.CanPlaceOrder && base.CanPlaceLinkedOrder;

        /// <summary>
        /// The account's base currency, except for CFD markets, which use the market's own currency
        /// from the shared configuration.
        /// </summary>
        public CurrencyDto DefaultTradingCurrency
        {
            get
            {
                CurrencyDto result = _swanClientContext.BaseCurrency;

                if (this.MarketType == ProductType.CFD)
                    result = _swanClientContext.Configuration.Currencies[this.CurrencyId];

                return result;
            }
        }

        public string Chart
        {
            get
            {
                Uri dataClientUri = new Uri(_configuration.MarketsClientConfiguration.BaseUri + string.Format("/{0}/Chart", this.Id));

                string result = _restAuthenticationClient.Post<string>(dataClientUri, null);

                return result;
            }
        }

        /// <summary>
        /// Currencies a trade on this market may be booked in, recomputed on every read.
        /// </summary>
        public IList<CurrencyDto> AvailableTradingCurrencies
        {
            get
            {
                List<CurrencyDto> result = new List<CurrencyDto>();

                // When forcing is on, the list has at most one entry. It is empty if the account
                // does not hold the default trading currency.
                if (_swanClientContext.Configuration.ForceMarketBaseCurrencyForCfds)
                {
                    if (_restAuthenticationClient.TradingAccount.Currencies.Contains(this.DefaultTradingCurrency))
                        result.Add(this.DefaultTradingCurrency);
                }
                else
                {
                    // The base currency is added first, then the account's currencies. Distinct
                    // then drops repeats by CurrencyDto equality.
                    result.Add(_swanClientContext.BaseCurrency);
                    result.AddRange(_restAuthenticationClient.TradingAccount.Currencies);

                    result = result.Distinct().ToList();
                }

                return result;
            }
        }

        #region Securing Market Subscription

        /// <summary>
        /// These events forward to the shared subscription. Adding the first handler is what
        /// fetches the subscription from the cache.
        /// </summary>
        public event EventHandler<MarketChangedEventArgs> MarketChanged
        {
            add { this.MarketSubscription.MarketChanged += value; }
            remove { this.MarketSubscription.MarketChanged -= value; }
        }

        public event EventHandler<MarketRemovedEventArgs> MarketRemoved
        {
            add { this.MarketSubscription.MarketRemoved += value; }
            remove { this.MarketSubscription.MarketRemoved -= value; }
        }

        public event EventHandler<PriceChangedEventArgs> PriceChanged
        {
            add { this.MarketSubscription.PriceChanged += value; }
            remove { this.MarketSubscription.PriceChanged -= value; }
        }

        /// <summary>
        /// Fetched lazily from the cache under _instanceLocker, so concurrent callers and Dispose
        /// never see a half-set field.
        /// </summary>
        private IMarketSubscription MarketSubscription
        {
            get
            {
                IMarketSubscription result;
                lock (_instanceLocker)
                {
                    if (_marketSubscription == null)
                    {
                        _marketSubscription = _subscriptionCache.GetSubscription<IMarketSubscription>(this.Id);
                        // Ties the cached subscription back to this market.
                        _marketSubscription.Market = this;
                    }
                    result = _marketSubscription;
                }
                return result;
            }
        }
        #endregion Securing Market Subscription

        #region Book Market Order

        public BookingRequestAcknowledgementDto SubmitMarketOrder(decimal lots, PriceDistanceDto stopDistance = null, PriceDistanceDto limitDistance = null, decimal? trailingStep = null)
        {
            MarketOrderBookingRequestDto marketOrderBookingRequest = new MarketOrderBookingRequestDto(
                this.Id, this.DefaultTradingCurrency.Id, lots, stopDistance, limitDistance, trailingStep);

            // Requests through the same subscription instance are sent one at a time. Reading the
            // property also makes sure the subscription exists before the request goes out.
            lock (MarketSubscription)
            {
                Uri bookMarketTradeUri = new Uri(string.Concat(_configuration.MarketOrdersClientConfiguration.BaseUri));
                ApiResponseDto<BookingRequestAcknowledgementDto> response = _restAuthenticationClient.Post<ApiResponseDto<BookingRequestAcknowledgementDto>>(bookMarketTradeUri, marketOrderBookingRequest);
                return response.Content;
            }
        }

        public event EventHandler<MarketOrderBookingResponseEventArgs> MarketOrderBookingResponseReceived
        {
            add { this.MarketSubscription.MarketOrderBookingResponseReceived += value; }
            remove { this.MarketSubscription.MarketOrderBookingResponseReceived -= value; }
        }

        #endregion Book Market Order

        #region Book Trade

        /// <summary>
        /// Permissions are checked before any default is resolved. A missing currency or price
        /// falls back to the default trading currency and the current market price.
        /// </summary>
        public BookingRequestAcknowledgementDto SubmitTrade(
            decimal quantity,
            int? currencyId = null,
            MarketPriceDto price = null,
            decimal? stopDistance = null,
            decimal? limitDistance = null,
            decimal? trailingStep = null,
            bool forceOpen = false,
            bool isGuaranteedStop = false)
        {
            CheckCanTrade();

            currencyId = currencyId ?? DefaultTradingCurrency.Id;
            price = price ?? this.Price;

            TradeBookingRequestDto tradeBookingRequest = new TradeBookingRequestDto(
                this.Id, currencyId.Value, quantity, price.Id, price.Bid, price.Ask, stopDistance, limitDistance, trailingStep, forceOpen, isGuaranteedStop);

            lock (MarketSubscription)
            {
                Uri bookMarketTradeUri = new Uri(string.Concat(_configuration.TradesClientConfiguration.BaseUri));
                ApiResponseDto<BookingRequestAcknowledgementDto> response = _restAuthenticationClient.Post<ApiResponseDto<BookingRequestAcknowledgementDto>>(bookMarketTradeUri, tradeBookingRequest);
                return response.Content;
            }
        }

        /// <summary>
        /// Closes all or part of a trade. Permissions are checked before either path is chosen.
        /// </summary>
        public BookingRequestAcknowledgementDto CloseTrade(ITradeDto trade, MarketPriceDto price = null, decimal? quantity = null)
        {
            CheckCanTrade();

            BookingRequestAcknowledgementDto result;

            // A given quantity that does not exactly cancel the trade books a new trade of that
            // quantity in the trade's currency. For example, trade 10 and quantity -4 give 6, so a
            // -4 trade is booked. Quantity -10 gives 0, or no quantity at all, so the whole
            // nominated trade is deleted.
            if (quantity.HasValue && trade.Quantity + quantity.Value != 0)
            {
                result = this.SubmitTrade(quantity.Value, trade.CurrencyId, price);
            }
            else
            {
                price = price ?? this.Price;

                result = CloseNominatedTrade(trade, price);
            }
            return result;
        }

        /// <summary>
        /// The account check comes first. CanBookTrade also includes CanTrade, so an account
        /// restriction is reported as such and not as a market state.
        /// </summary>
        private void CheckCanTrade()
        {
            if (!_restAuthenticationClient.CanTrade)
                throw new AccountRestrictedException();

            if (!this.CanBookTrade)
                throw new InvalidTradingStateException();
        }

        /// <summary>
        /// Deletes the trade by its surrogate id. The price travels with the request.
        /// </summary>
        private BookingRequestAcknowledgementDto CloseNominatedTrade(ITradeDto trade, MarketPriceDto price)
        {
            try
            {
                lock (MarketSubscription)
                {
                    Uri closeTradeUri = new Uri(string.Format("{0}/{1}", _configuration.TradesClientConfiguration.BaseUri, trade.InstructionIdentifier.SurrogateId));
                    ApiResponseDto<BookingRequestAcknowledgementDto> response = _restAuthenticationClient.Delete<ApiResponseDto<BookingRequestAcknowledgementDto>>(closeTradeUri, price);
                    return response.Content;
                }
            }
            catch (ClientException exception)
            {
                // A 404 means the trade no longer exists, so it is mapped to
                // TradeNotFoundException. Any other ClientException is rethrown unchanged.
                if (exception.StatusCode == HttpStatusCode.NotFound)
                    throw new TradeNotFoundException("The Trade is already closed", trade.InstructionIdentifier);

                throw;
            }
        }

        public event EventHandler<TradeBookingResponseEventArgs> TradeBookingResponseReceived
        {
            add { this.MarketSubscription.TradeBookingResponseReceived += value; }
            remove { this.MarketSubscription.TradeBookingResponseReceived -= value; }
        }
        #endregion Book Trade

        #region Book Order

        public BookingRequestAcknowledgementDto SubmitOrder(
            decimal quantity,
            decimal level,
            MarketPriceDto price = null,
            int? currencyId = null,
            decimal? contingentStopDistance = null,
            decimal? contingentLimitDistance = null,
            bool forceOpen = false,
            bool isGuaranteedStop = false,
            bool contingentIsGuaranteedStop = false,
            DateTime? expiryDateTime = null)
        {
            CheckCanPlaceOrder();

            Uri bookOrderUri = new Uri(string.Concat(_configuration.OrdersClientConfiguration.BaseUri));
            return this.SubmitOrder(bookOrderUri,
                                    quantity,
                                    level,
                                    null,
                                    price,
                                    currencyId,
                                    contingentStopDistance,
                                    contingentLimitDistance,
                                    null,
                                    forceOpen,
                                    isGuaranteedStop,
                                    contingentIsGuaranteedStop,
                                    expiryDateTime);
        }

        /// <summary>
        /// Linked orders hang off an existing trade. They always use the trade's currency, carry no
        /// contingent stop or limit, and never force open.
        /// </summary>
        public BookingRequestAcknowledgementDto SubmitLinkedOrder(
            ITradeDto trade,
            decimal quantity,
            decimal level,
            MarketPriceDto price = null,
            decimal? trailingStep = null,
            bool isGuaranteedStop = false,
            DateTime? expiryDateTime = null)
        {
            CheckCanPlaceLinkedOrder();

            Uri bookOrderUri = new Uri(string.Format("{0}/{1}/Orders", _configuration.TradesClientConfiguration.BaseUri, trade.InstructionIdentifier.SurrogateId));
            return this.SubmitOrder(bookOrderUri,
                                    quantity,
                                    level,
                                    trade.InstructionIdentifier,
                                    price,
                                    trade.CurrencyId,
                                    null,
                                    null,
                                    trailingStep,
                                    false,
                                    isGuaranteedStop,
                                    false,
                                    expiryDateTime);
        }

        /// <summary>
        /// Shared by plain and linked orders. Only the URI and the linked trade identifier tell
        /// them apart. A null identifier means a plain order.
        /// </summary>
        private BookingRequestAcknowledgementDto SubmitOrder(Uri bookOrderUri,
            decimal quantity,
            decimal level,
            InstructionIdentifierDto linkedTradeInstructionIdentifier,
            MarketPriceDto price = null,
            int? currencyId = null,
            decimal? contingentStopDistance = null,
            decimal? contingentLimitDistance = null,
            decimal? trailingStep = null,
            bool forceOpen = false,
            bool isGuaranteedStop = false,
            bool contingentIsGuaranteedStop = false,
            DateTime? expiryDateTime = null)
        {
            // The current market price is used when the caller gives none. Its id, bid and ask are
            // sent with the order.
            price = price ?? this.Price;

            currencyId = currencyId ?? DefaultTradingCurrency.Id;
            OrderBookingRequestDto bookOrderRequest = new OrderBookingRequestDto(
                this.Id,
                currencyId.Value,
                quantity,
                level,
                linkedTradeInstructionIdentifier,
                contingentStopDistance,
                contingentLimitDistance,
                trailingStep,
                forceOpen,
                isGuaranteedStop,
                contingentIsGuaranteedStop,
                price.Id,
                price.Bid,
                price.Ask,
                expiryDateTime);

            lock (MarketSubscription)
            {
                ApiResponseDto<BookingRequestAcknowledgementDto> response = _restAuthenticationClient.Post<ApiResponseDto<BookingRequestAcknowledgementDto>>(bookOrderUri, bookOrderRequest);
                return response.Content;
            }
        }

        #endregion Book Order

        #region Edit Order

        /// <summary>
        /// The price is stamped onto the order before the lock is taken. Only the PUT runs inside
        /// it.
        /// </summary>
        public BookingRequestAcknowledgementDto EditOrder(IEditableOrder order, MarketPriceDto price = null)
        {
            CheckCanPlaceOrder();

            EditableOrder editableOrder = PreProcessEditableOrder(order, price);

            lock (MarketSubscription)
            {
                Uri editOrderUri = new Uri(string.Format("{0}/{1}", _configuration.OrdersClientConfiguration.BaseUri, order.InstructionIdentifier.SurrogateId));

                return this.EditOrder(editOrderUri, editableOrder);
            }
        }

        /// <summary>
        /// The URI nests the order under its linked trade, so LinkedTradeInstructionIdentifier must
        /// be set.
        /// </summary>
        public BookingRequestAcknowledgementDto EditLinkedOrder(IEditableOrder order, MarketPriceDto price = null)
        {
            CheckCanPlaceLinkedOrder();

            EditableOrder editableOrder = PreProcessEditableOrder(order, price);

            lock (MarketSubscription)
            {
                Uri editLinkedOrderUri = new Uri(string.Format("{0}/{1}/Orders/{2}", _configuration.TradesClientConfiguration.BaseUri, order.LinkedTradeInstructionIdentifier.SurrogateId, order.InstructionIdentifier.SurrogateId));

                return this.EditOrder(editLinkedOrderUri, editableOrder);
            }
        }

        /// <summary>
        /// Casts to the concrete EditableOrder and changes the caller's instance in place. Any
        /// other IEditableOrder implementation fails the cast.
        /// </summary>
        private EditableOrder PreProcessEditableOrder(IEditableOrder order, MarketPriceDto price)
        {
            price = price ?? this.Price;
            EditableOrder result = (EditableOrder)order;
            result.PriceId = price.Id;
            result.BookingBid = price.Bid;
            result.BookingOffer = price.Ask;
            return result;
        }

        private BookingRequestAcknowledgementDto EditOrder(Uri editOrderUri, EditableOrder editableOrder)
        {
            _swanClientContext.Log(LoggingLevel.Debug, "Updating Order. Update URL: {0}", editOrderUri);

            // Only the edit form of the order is sent, not the whole object.
            string jsonOrder = editableOrder.ToEditJson();
            ApiResponseDto<BookingRequestAcknowledgementDto> response = _restAuthenticationClient.Put<ApiResponseDto<BookingRequestAcknowledgementDto>>(editOrderUri, jsonOrder);
            BookingRequestAcknowledgementDto result = response.Content;
            return result;
        }

        #endregion Edit Order

        #region Cancel Order

        /// <summary>
        /// Cancelling needs the same permissions as placing an order.
        /// </summary>
        public BookingRequestAcknowledgementDto CancelOrder(IEditableOrder order)
        {
            CheckCanPlaceOrder();
            Uri deleteOrderUri = new Uri(string.Format("{0}/{1}", _configuration.OrdersClientConfiguration.BaseUri, order.InstructionIdentifier.SurrogateId));

            return this.CancelOrder(order, deleteOrderUri);
        }

        public BookingRequestAcknowledgementDto CancelLinkedOrder(IEditableOrder order)
        {
            CheckCanPlaceLinkedOrder();
            Uri deleteLinkedOrderUri = new Uri(string.Format("{0}/{1}/Orders/{2}", _configuration.TradesClientConfiguration.BaseUri, order.LinkedTradeInstructionIdentifier.SurrogateId, order.InstructionIdentifier.SurrogateId));

            return this.CancelOrder(order, deleteLinkedOrderUri);
        }

        /// <summary>
        /// Both plain and linked cancels end here with a DELETE on the given URI.
        /// </summary>
        private BookingRequestAcknowledgementDto CancelOrder(IEditableOrder order, Uri deleteOrderUri)
        {
            try
            {
                lock (MarketSubscription)
                {
                    ApiResponseDto<BookingRequestAcknowledgementDto> response = _restAuthenticationClient.Delete<ApiResponseDto<BookingRequestAcknowledgementDto>>(deleteOrderUri);
                    BookingRequestAcknowledgementDto result = response.Content;
                    return result;
                }
            }
            catch (ClientException exception)
            {
                // A 404 means the order is already gone, so it is mapped to
                // OrderNotFoundException. Other ClientExceptions are rethrown unchanged.
                if (exception.StatusCode == HttpStatusCode.NotFound)
                    throw new OrderNotFoundException("The Order has already been cancelled", order.InstructionIdentifier);

                throw;
            }
        }

        private void CheckCanPlaceOrder()
        {
            if (!_restAuthenticationClient.CanPlaceOrder)
                throw new AccountRestrictedException();

            if (!this.CanPlaceOrder)
                throw new InvalidTradingStateException();
        }

        /// <summary>
        /// Uses the account's order permission together with the market's linked-order flag.
        /// </summary>
        private void CheckCanPlaceLinkedOrder()
        {
            if (!_restAuthenticationClient.CanPlaceOrder)
                throw new AccountRestrictedException();

            if (!this.CanPlaceLinkedOrder)
                throw new InvalidTradingStateException();
        }

        #endregion Cancel Order

        public event EventHandler<OrderBookingResponseEventArgs> OrderBookingResponseReceived
        {
            add { this.MarketSubscription.OrderBookingResponseReceived += value; }
            remove { this.MarketSubscription.OrderBookingResponseReceived -= value; }
        }

        public event EventHandler<OrderEditingResponseEventArgs> OrderEditingResponseReceived
        {
            add { this.MarketSubscription.OrderEditingResponseReceived += value; }
            remove { this.MarketSubscription.OrderEditingResponseReceived -= value; }
        }

        public event EventHandler<OrderCancellingResponseEventArgs> OrderCancellingResponseReceived
        {
            add { this.MarketSubscription.OrderCancellingResponseReceived += value; }
            remove { this.MarketSubscription.OrderCancellingResponseReceived -= value; }
        }

        public void SetBand(decimal? quantity)
        {
            this.MarketSubscription.SetBand(quantity);
        }
    }
}
