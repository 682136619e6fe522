namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using Swan.Public.Api.Trading.Client.v001.Orders;
    using Swan.Public.Api.Trading.Model.v001.Booking;

    /// <summary>
    /// Open orders, keyed by instruction identifier.
    /// </summary>
    public interface IOrdersCollection : ITradingEntityCollection<InstructionIdentifierDto, OrderDto, OrdersCollectionChangedEventArgs, OrderChangedEventArgs>
    {
    }
}
