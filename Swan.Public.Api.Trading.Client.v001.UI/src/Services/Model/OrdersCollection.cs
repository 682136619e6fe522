/*
 * Keeps a dictionary of the client's open orders keyed by instruction identifier and keeps it
 * current from the orders' add/remove and change events. Those events go through the base
 * collection, so the dictionary changes before listeners are notified. It stays subscribed until
 * the client raises ClientDisposing, at which point it becomes invalid and detaches all three
 * handlers.
 */
using System.Linq;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Model.v001.Booking;


namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    public class OrdersCollection :
        TradingEntityCollection<InstructionIdentifierDto, OrderDto, OrdersCollectionChangedEventArgs, OrderChangedEventArgs>,
            IOrdersCollection
    {
        private readonly ISwanClient _client;
        private readonly IOrders _orders;

        public OrdersCollection(ISwanClient client, IErrorReportingService errorReportingService)
            : base(errorReportingService)
        {
            _client = client;
            // Read once; the handlers are attached to and later detached from this same instance.
            _orders = _client.OpenOrders;
            // A duplicate instruction identifier among the initial open orders makes ToDictionary
            // throw an ArgumentException.
            Collection = _orders.ToDictionary(dto => dto.InstructionIdentifier);
            _orders.OrdersCollectionChanged += OrdersOnOrdersCollectionChanged;
            _orders.OrderChanged += OrdersOnOrderChanged;
            _client.ClientDisposing += ClientOnClientDisposing;
            IsValid = true;
        }

        private void OrdersOnOrdersCollectionChanged(object sender, OrdersCollectionChangedEventArgs ordersCollectionChangedEventArgs)
        {
            var order = ordersCollectionChangedEventArgs.Order;
            OnCollectionChanged(order.InstructionIdentifier, order, ordersCollectionChangedEventArgs.Action, ordersCollectionChangedEventArgs);
        }

        private void OrdersOnOrderChanged(object sender, OrderChangedEventArgs orderChangedEventArgs)
        {
            var order = orderChangedEventArgs.Order;
            OnValueChanged(order.InstructionIdentifier, order, orderChangedEventArgs);
        }

        private void ClientOnClientDisposing(object sender, System.EventArgs eventArgs)
        {
            // Cleared before unsubscribing, so the collection reports itself stale as soon as the
            // client starts disposing.
            IsValid = false;
            _client.ClientDisposing -= ClientOnClientDisposing;
            _orders.OrderChanged -= OrdersOnOrderChanged;
            _orders.OrdersCollectionChanged -= OrdersOnOrdersCollectionChanged;
        }
    }
}
