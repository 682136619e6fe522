/*
 * Loads trading data from an ISwanClient and gives access to open trades, open orders and the
 * orders linked to a trade; each lookup comes as a Get method and a Try method whose bool result
 * reports success.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using Swan.Public.Api.Trading.Model.v001.Booking;
    using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;

    public interface ITradingService
    {
        void Load(ISwanClient client, bool preload);

        ITradesCollection GetOpenTrades();

        bool TryGetOpenTrades(out ITradesCollection openTrades);

        IOrdersCollection GetOpenOrders();

        bool TryGetOpenOrders(out IOrdersCollection openOrders);

        ITradeModel GetTradeModel(InstructionIdentifierDto tradeId);

        bool TryGetTradeModel(InstructionIdentifierDto tradeId, out ITradeModel tradeModel);

        IOrderModel GetOrderModel(InstructionIdentifierDto orderId);

        bool TryGetOrderModel(InstructionIdentifierDto orderId, out IOrderModel orderModel);

        ILinkedOrdersCollection GetLinkedOrders(InstructionIdentifierDto tradeId);

        bool TryGetLinkedOrders(InstructionIdentifierDto tradeId, out ILinkedOrdersCollection linkedOrders);

        /// <summary>
        /// A linked order is found by two ids: the owning trade id first, then the order id.
        /// </summary>
        ILinkedOrderModel GetLinkedOrderModel(InstructionIdentifierDto tradeId, InstructionIdentifierDto orderId);

        bool TryGetLinkedOrderModel(InstructionIdentifierDto tradeId, InstructionIdentifierDto orderId, out ILinkedOrderModel linkedOrderModel);

        /// <summary>
        /// Second overload with an IOrderModel out parameter; because ILinkedOrderModel extends
        /// IOrderModel, a linked order model fits through it.
        /// </summary>
        bool TryGetLinkedOrderModel(InstructionIdentifierDto tradeId, InstructionIdentifierDto orderId, out IOrderModel orderModel);
    }
}
