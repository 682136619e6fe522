/*
 * Orders collection tied to one trade, exposing that trade's model and its market model.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using Swan.Public.Api.Trading.Client.v001.Orders;
    using Swan.Public.Api.Trading.Model.v001.Booking;

    public interface ILinkedOrdersCollection : IOrdersCollection
    {
        ITradeModel TradeModel { get; }

        IMarketModel MarketModel { get; }
    }
}
