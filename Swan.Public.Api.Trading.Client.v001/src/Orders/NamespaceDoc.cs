namespace Swan.Public.Api.Trading.Client.v001.Orders
{
    /// <summary class="BoDoNotDocument">
    /// Namespace documentation
    /// </summary>
    internal class NamespaceDoc
    { }
}
