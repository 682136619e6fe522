/*
 * Caches UI-facing trading models built from a Swan client: one open-trades collection, one
 * open-orders collection, and a single current trade model, order model, linked-orders collection
 * and linked-order model. Load must run first, because every builder reads the client it stores.
 * Each Get method checks its cached object under one shared lock and rebuilds it when the object
 * is missing, reports IsValid as false, or belongs to a different instruction identifier; the old
 * object is disposed first. Each TryGet method only returns an object that is already cached and
 * valid, and never builds one. When the client raises ClientDisposing, the per-instruction models
 * are disposed.
 */
using System;
using Swan.Api.Client.Instrumentation;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    public class TradingService : ServiceBase, ITradingService
    {
        /// <summary>
        /// Every Get and TryGet method checks and replaces the cached fields inside this one lock,
        /// so a check and the rebuild that follows it cannot interleave with another thread.
        /// </summary>
        private readonly object _instanceLocker = new object();
        private readonly IMarketService _marketService;
        private readonly IErrorReportingService _errorReportingService;
        /// <summary>
        /// This is null until Load runs; the Get methods that build from it depend on that call.
        /// </summary>
        private ISwanClient _client;

        /// <summary>
        /// Each of these four fields holds at most one instance, for the identifier last requested;
        /// asking for another identifier replaces it.
        /// </summary>
        private ITradeModel _tradeModel;
        private IOrderModel _orderModel;
        private ILinkedOrdersCollection _linkedOrdersCollection;
        private ILinkedOrderModel _linkedOrderModel;

        private ITradesCollection _openTrades;
        private IOrdersCollection _openOrders;

        public TradingService(IMarketService marketService
            , IErrorReportingService errorReportingService
            , ILogging logging)
            : base(logging)
        {
            _marketService = marketService;
            _errorReportingService = errorReportingService;
        }

        public void Load(ISwanClient client, Boolean preload)
        {
            _client = client;
            // The subscription lets the per-instruction models be disposed together with the
            // client that feeds them.
            _client.ClientDisposing += ClientOnClientDisposing;

            // Without preload, both collections are created lazily on the first GetOpenTrades or
            // GetOpenOrders call.
            if (!preload)
                return;

            _openTrades = new TradesCollection(_client, _errorReportingService);
            _openOrders = new OrdersCollection(_client, _errorReportingService);
        }

        public ITradesCollection GetOpenTrades()
        {
            lock (_instanceLocker)
            {
                // A collection that exists but reports IsValid as false is disposed and replaced,
                // not returned.
                if (!AreOpenTradesLoadedAndValid())
                {
                    DisposeOpenTrades();
                    _openTrades = new TradesCollection(_client, _errorReportingService);
                }
            }

            return _openTrades;
        }

        private Boolean AreOpenTradesLoadedAndValid()
        {
            return _openTrades != null && _openTrades.IsValid;
        }

        public Boolean TryGetOpenTrades(out ITradesCollection openTrades)
        {
            // A null result together with false means nothing valid is cached yet; this method
            // never creates the collection.
            openTrades = null;

            lock (_instanceLocker)
            {
                if (AreOpenTradesLoadedAndValid())
                    openTrades = _openTrades;
            }

            return openTrades != null;
        }

        private void DisposeOpenTrades()
        {
            if (_openTrades == null)
                return;

            _openTrades.Dispose();
            _openTrades = null;
        }

        public IOrdersCollection GetOpenOrders()
        {
            lock (_instanceLocker)
            {
                // The same pattern as GetOpenTrades: dispose the stale collection, then build a
                // new one from the current client.
                if (!AreOpenOrdersLoadedAndValid())
                {
                    DisposeOpenOrders();
                    _openOrders = new OrdersCollection(_client, _errorReportingService);
                }
            }

            return _openOrders;
        }

        private Boolean AreOpenOrdersLoadedAndValid()
        {
            return _openOrders != null && _openOrders.IsValid;
        }

        public Boolean TryGetOpenOrders(out IOrdersCollection openOrders)
        {
            openOrders = null;

            lock (_instanceLocker)
            {
                if (AreOpenOrdersLoadedAndValid())
                    openOrders = _openOrders;
            }

            return openOrders != null;
        }

        private void DisposeOpenOrders()
        {
            if (_openOrders == null)
                return;

            _openOrders.Dispose();
            _openOrders = null;
        }

        public ITradeModel GetTradeModel(InstructionIdentifierDto tradeId)
        {
            ITradeModel tradeModel;
            lock (_instanceLocker)
            {
                // If the requested trade is already cached and valid, the existing model is
                // reused; otherwise the previous trade model is disposed before the new one is
                // built.
                if (!IsTradeModelLoadedAndValid(tradeId))
                {
                    DisposeTrade();
                    // The trade comes from the client's open trades, and its MarketId selects the
                    // market model passed to the new TradeModel.
                    var trade = _client.OpenTrades.GetTrade(tradeId);
                    var marketModel = _marketService.GetMarketModel(trade.MarketId);

                    _tradeModel = new TradeModel(marketModel, trade, _errorReportingService);
                }
                tradeModel = _tradeModel;
            }

            return (tradeModel);
        }

        private Boolean IsTradeModelLoadedAndValid(InstructionIdentifierDto tradeId)
        {
            // For example, if the valid cached model is for trade A and trade B is requested, the
            // identifier check fails, so GetTradeModel disposes A's model and builds one for B.
            return (_tradeModel != null
                && _tradeModel.IsValid
                && _tradeModel.Trade.InstructionIdentifier.Equals(tradeId));
        }

        public Boolean TryGetTradeModel(InstructionIdentifierDto tradeId, out ITradeModel tradeModel)
        {
            tradeModel = null;

            lock (_instanceLocker)
            {
                if (IsTradeModelLoadedAndValid(tradeId))
                    tradeModel = _tradeModel;
            }

            return tradeModel != null;
        }

        private void DisposeTrade()
        {
            if (_tradeModel == null)
                return;

            _tradeModel.Dispose();
            _tradeModel = null;
        }

        public IOrderModel GetOrderModel(InstructionIdentifierDto orderId)
        {
            IOrderModel orderModel;
            lock (_instanceLocker)
            {
                if (!IsOrderModelLoadedAndValid(orderId))
                {
                    DisposeOrder();
                    // The order is read from the client's open orders, and its MarketId picks the
                    // market model passed to the new OrderModel.
                    var order = _client.OpenOrders.GetOrder(orderId);
                    var marketModel = _marketService.GetMarketModel(order.MarketId);

                    _orderModel = new OrderModel(marketModel, order, _errorReportingService);
                }
                orderModel = _orderModel;
            }

            return (orderModel);
        }

        private Boolean IsOrderModelLoadedAndValid(InstructionIdentifierDto orderId)
        {
            // A cached order model is reused only when it is valid and its InstructionIdentifier
            // equals the requested orderId.
            return _orderModel != null
                && _orderModel.IsValid
                & _orderModel.Order.InstructionIdentifier.Equals(orderId);
        }

        public Boolean TryGetOrderModel(InstructionIdentifierDto orderId, out IOrderModel orderModel)
        {
            orderModel = null;

            lock (_instanceLocker)
            {
                if (IsOrderModelLoadedAndValid(orderId))
                    orderModel = _orderModel;
            }

            return orderModel != null;
        }

        private void DisposeOrder()
        {
            if (_orderModel == null)
                return;

            _orderModel.Dispose();
            _orderModel = null;
        }

        public ILinkedOrdersCollection GetLinkedOrders(InstructionIdentifierDto tradeId)
        {
            ILinkedOrdersCollection linkedOrdersCollection;
            lock (_instanceLocker)
            {
                if (!IsLinkedOrdersCollectionLoadedAndValid(tradeId))
                {
                    DisposeLinkedOrders();

                    // C# locks can be taken again by the thread that holds them, so this nested
                    // GetTradeModel call does not block. It can also replace the cached trade
                    // model when tradeId differs from the one currently cached.
                    var tradeModel = GetTradeModel(tradeId);
                    var marketModel = _marketService.GetMarketModel(tradeModel.Trade.MarketId);
                    _linkedOrdersCollection = new LinkedOrdersCollection(marketModel, tradeModel, _errorReportingService);
                }
                linkedOrdersCollection = _linkedOrdersCollection;
            }

            return linkedOrdersCollection;
        }

        private Boolean IsLinkedOrdersCollectionLoadedAndValid(InstructionIdentifierDto tradeId)
        {
            // The collection is keyed by the identifier of the trade in the trade model it was
            // built from.
            return (_linkedOrdersCollection != null
                && _linkedOrdersCollection.IsValid
                && _linkedOrdersCollection.TradeModel.Trade.InstructionIdentifier.Equals(tradeId));
        }

        public Boolean TryGetLinkedOrders(InstructionIdentifierDto tradeId, out ILinkedOrdersCollection linkedOrders)
        {
            linkedOrders = null;

            lock (_instanceLocker)
            {
                if (IsLinkedOrdersCollectionLoadedAndValid(tradeId))
                    linkedOrders = _linkedOrdersCollection;
            }

            return linkedOrders != null;
        }

        /// <summary>
        /// The cached collection is disposed; GetLinkedOrders assigns a new one right after calling
        /// this.
        /// </summary>
        private void DisposeLinkedOrders()
        {
            if (_linkedOrdersCollection == null)
                return;

            _linkedOrdersCollection.Dispose();
        }

        public ILinkedOrderModel GetLinkedOrderModel(InstructionIdentifierDto tradeId, InstructionIdentifierDto orderId)
        {
            ILinkedOrderModel linkedOrderModel;
            lock (_instanceLocker)
            {
                if (!IsLinkedOrderModelLoadedAndValid(tradeId, orderId))
                {
                    DisposeLinkedOrder();

                    var tradeModel = GetTradeModel(tradeId);
                    // Linked orders are looked up in the trade's own LinkedOrders, not in the
                    // client's open orders.
                    var order = tradeModel.Trade.LinkedOrders.GetOrder(orderId);

                    _linkedOrderModel = new LinkedOrderModel(tradeModel, order, _errorReportingService);
                }
                linkedOrderModel = _linkedOrderModel;
            }

            return linkedOrderModel;
        }

        private Boolean IsLinkedOrderModelLoadedAndValid(InstructionIdentifierDto tradeId, InstructionIdentifierDto orderId)
        {
            // Both identifiers must match: the order's linked trade must be tradeId, and the order
            // itself must be orderId.
            return (_linkedOrderModel != null
                && _linkedOrderModel.IsValid
                && _linkedOrderModel.Order.LinkedTradeInstructionIdentifier.Equals(tradeId)
                && _linkedOrderModel.Order.InstructionIdentifier.Equals(orderId));
        }

        public Boolean TryGetLinkedOrderModel(InstructionIdentifierDto tradeId, InstructionIdentifierDto orderId, out ILinkedOrderModel linkedOrderModel)
        {
            linkedOrderModel = null;

            lock (_instanceLocker)
            {
                if (IsLinkedOrderModelLoadedAndValid(tradeId, orderId))
                    linkedOrderModel = _linkedOrderModel;
            }

            return linkedOrderModel != null;
        }

        /// <summary>
        /// This overload returns the same cached linked-order model typed as IOrderModel, so
        /// callers that only need order data can use it; it never builds a model.
        /// </summary>
        public Boolean TryGetLinkedOrderModel(InstructionIdentifierDto tradeId, InstructionIdentifierDto orderId, out IOrderModel orderModel)
        {
            orderModel = null;

            ILinkedOrderModel linkedOrderModel;
            if (TryGetLinkedOrderModel(tradeId, orderId, out linkedOrderModel))
                orderModel = linkedOrderModel;

            return orderModel != null;
        }

        private void DisposeLinkedOrder()
        {
            if (_linkedOrderModel == null)
                return;

            _linkedOrderModel.Dispose();
            _linkedOrderModel = null;
        }

        /// <summary>
        /// Runs when the client raises ClientDisposing. It disposes the trade, order, linked-orders
        /// and linked-order models. The open trades and open orders collections are not touched
        /// here.
        /// </summary>
        private void ClientOnClientDisposing(Object sender, EventArgs eventArgs)
        {
            DisposeTrade();
            DisposeOrder();
            DisposeLinkedOrders();
            DisposeLinkedOrder();
        }
    }
}
