/*
 * Order model that also carries the ITradeModel of its trade.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using Swan.Public.Api.Trading.Client.v001.Orders;
    using Swan.Public.Api.Trading.Client.v001.Session;

    public interface ILinkedOrderModel : IOrderModel, ITradingModelObject
    {
        ITradeModel TradeModel { get; }
    }
}
