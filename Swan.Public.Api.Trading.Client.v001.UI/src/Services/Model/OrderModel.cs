/*
 * Wraps an order in the context of its market model and forwards the order's change and close
 * events as its own, with this model as sender. Closing the order, or disposal of its market,
 * calls DoDispose, which disposes the order only while the model is valid. The order's disposing
 * event, whenever raised, marks the model invalid and removes its three order subscriptions.
 * LinkedOrderModel ties an order to a trade model as well, calling DoDispose when that trade
 * closes.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Orders;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    public class OrderModel : TradingModelObject, IOrderModel
    {
        public IOrder Order { get; private set; }

        public OrderModel(IMarketModel marketModel, IOrder order, IErrorReportingService errorReportingService) : base(marketModel, errorReportingService)
        {
            Order = order;

            // This handler is separate from the base class's handler for the same event, which
            // only unsubscribes; this one disposes the order.
            MarketModel.Market.MarketDisposing += MarketOnMarketDisposing;
            Order.OrderChanged += OrderOnOrderChanged;
            Order.OrderClosed += OrderOnOrderClosed;
            Order.OrderDisposing += OrderOnOrderDisposing;
            IsValid = true;
        }

        private void MarketOnMarketDisposing(object sender, MarketDisposingEventArgs marketDisposingEventArgs)
        {
            DoDispose();
        }

        private void OrderOnOrderChanged(object sender, OrderChangedEventArgs orderChangedEventArgs)
        {
            var handler = OrderChanged;
            if (handler != null)
            {
                handler(this, orderChangedEventArgs);
            }
        }

        private void OrderOnOrderClosed(object sender, OrderClosedEventArgs orderClosedEventArgs)
        {
            // Listeners hear of the close before the order is disposed, while the model is still
            // valid.
            var handler = OrderClosed;
            if (handler != null)
            {
                handler(this, orderClosedEventArgs);
            }

            DoDispose();
        }

        private void OrderOnOrderDisposing(object sender, OrderDisposingEventArgs orderDisposingEventArgs)
        {
            IsValid = false;

            Order.OrderDisposing -= OrderOnOrderDisposing;
            Order.OrderClosed -= OrderOnOrderClosed;
            Order.OrderChanged -= OrderOnOrderChanged;
        }

        public override void DoDispose()
        {
            // The IsValid check skips disposing an order whose disposing event has already been
            // handled.
            if (IsValid)
            {
                Order.Dispose();
            }
        }

        public event EventHandler<OrderChangedEventArgs> OrderChanged;
        public event EventHandler<OrderClosedEventArgs> OrderClosed;
    }

    public class LinkedOrderModel : OrderModel, ILinkedOrderModel
    {
        public ITradeModel TradeModel { get; private set; }

        public LinkedOrderModel(ITradeModel tradeModel, IOrder linkedOrder,
                                IErrorReportingService errorReportingService) : base(tradeModel.MarketModel, linkedOrder,
                                                                                     errorReportingService)
        {
            TradeModel = tradeModel;
            // Each closing of the trade calls DoDispose, which does nothing once the order model
            // has gone invalid.
            TradeModel.TradeClosed += (sender, args) =>
            {
                DoDispose();
            };
        }
    }
}
