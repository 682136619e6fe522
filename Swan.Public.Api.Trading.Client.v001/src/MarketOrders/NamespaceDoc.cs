namespace Swan.Public.Api.Trading.Client.v001.MarketOrders
{
    /// <summary class="BoDoNotDocument">
    /// Namespace documentation
    /// </summary>
    internal class NamespaceDoc
    { }
}
