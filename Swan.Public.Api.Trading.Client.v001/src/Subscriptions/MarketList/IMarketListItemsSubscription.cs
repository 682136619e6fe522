namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.MarketList
{
    /// <summary>
    /// A MarketList Subscription over a fixed set of market items rather than a market list group.
    /// </summary>
    internal interface IMarketListItemsSubscription : IMarketListSubscription
    {
    }
}
