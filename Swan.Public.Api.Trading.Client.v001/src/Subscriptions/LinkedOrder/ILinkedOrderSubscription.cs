namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.LinkedOrder
{
    using Swan.Public.Api.Trading.Client.v001.Subscriptions.Order;

    /// <summary>
    /// An Order Subscription for an order linked to a trade.
    /// </summary>
    internal interface ILinkedOrderSubscription : IOrderSubscription
    {
    }
}
