/*
 * Keeps a keyed, live copy of the orders linked to one trade, so the UI can read them by
 * instruction identifier and follow their changes. The constructor snapshots the trade's linked
 * orders into the inherited dictionary and subscribes to the order add/remove and per-order change
 * events. Those events go through the base class's OnCollectionChanged and OnValueChanged, so the
 * dictionary is updated before listeners are told. When the trade is disposing, the object marks
 * itself invalid and drops its subscriptions to the trade and its orders.
 */
using System.Linq;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    public class LinkedOrdersCollection
        : TradingEntityCollection<InstructionIdentifierDto, OrderDto, OrdersCollectionChangedEventArgs,OrderChangedEventArgs >,
            ILinkedOrdersCollection
    {
        /// <summary>
        /// The order source is read from the trade once and kept, so the handlers are later
        /// detached from the same instance they were attached to.
        /// </summary>
        private readonly IOrders _linkedOrders;

        public LinkedOrdersCollection(IMarketModel marketModel, ITradeModel tradeModel, IErrorReportingService errorReportingService)
            : base(errorReportingService)
        {
            MarketModel = marketModel;
            TradeModel = tradeModel;
            _linkedOrders = TradeModel.Trade.LinkedOrders;
            MarketModel.Market.MarketDisposing += MarketOnMarketDisposing;
            // ToDictionary throws if two linked orders share an instruction identifier, while
            // later adds and changes go through the base indexer, which overwrites instead.
            Collection = _linkedOrders.ToDictionary(dto => dto.InstructionIdentifier);
            _linkedOrders.OrdersCollectionChanged += LinkedOrdersOnLinkedOrdersCollectionChanged;
            _linkedOrders.OrderChanged += LinkedOrdersOnLinkedOrderChanged;
            TradeModel.Trade.TradeDisposing += TradeOnTradeDisposing;
            // Set last, after every subscription is in place; TradeOnTradeDisposing sets it back
            // to false.
            IsValid = true;
        }

        /// <summary>
        /// Only detaches this handler from the market; the order subscriptions stay until the trade
        /// itself raises TradeDisposing.
        /// </summary>
        private void MarketOnMarketDisposing(object sender, Markets.MarketDisposingEventArgs marketDisposingEventArgs)
        {
            MarketModel.Market.MarketDisposing -= MarketOnMarketDisposing;
        }


        #region Private Methods

        private void LinkedOrdersOnLinkedOrdersCollectionChanged(object sender, OrdersCollectionChangedEventArgs ordersCollectionChangedEventArgs)
        {
            var order = ordersCollectionChangedEventArgs.Order;
            OnCollectionChanged(order.InstructionIdentifier, order, ordersCollectionChangedEventArgs.Action, ordersCollectionChangedEventArgs);
        }

        private void LinkedOrdersOnLinkedOrderChanged(object sender, OrderChangedEventArgs orderChangedEventArgs)
        {
            var order = orderChangedEventArgs.Order;
            OnValueChanged(order.InstructionIdentifier, order, orderChangedEventArgs);
        }

        private void TradeOnTradeDisposing(object sender, TradeDisposingEventArgs tradeDisposingEventArgs)
        {
            // Cleared before the handlers are removed, so anything checking IsValid treats the
            // collection as stale from this point on.
            IsValid = false;
            TradeModel.Trade.TradeDisposing -= TradeOnTradeDisposing;
            _linkedOrders.OrderChanged -= LinkedOrdersOnLinkedOrderChanged;
            _linkedOrders.OrdersCollectionChanged -= LinkedOrdersOnLinkedOrdersCollectionChanged;
        }

        #endregion

        #region Public Properties

        public IMarketModel MarketModel { get; private set; }
        public ITradeModel TradeModel { get; private set; }

        #endregion

    }
}
