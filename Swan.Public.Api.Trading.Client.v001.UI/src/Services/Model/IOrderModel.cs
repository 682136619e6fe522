/*
 * Trading model object for one IOrder; it raises OrderChanged and OrderClosed and exposes its
 * market model through ITradingModelObject.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using System;
    using Swan.Public.Api.Trading.Client.v001.Orders;
    using Swan.Public.Api.Trading.Client.v001.Session;

    public interface IOrderModel : ITradingModelObject
    {
        event EventHandler<OrderChangedEventArgs> OrderChanged;

        event EventHandler<OrderClosedEventArgs> OrderClosed;

        IOrder Order { get; }
    }
}
