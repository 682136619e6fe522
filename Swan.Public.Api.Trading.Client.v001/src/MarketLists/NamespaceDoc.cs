namespace Swan.Public.Api.Trading.Client.v001.MarketLists
{
    /// <summary class="BoDoNotDocument">
    /// Namespace documentation
    /// </summary>
    internal class NamespaceDoc
    { }
}
