namespace Swan.Public.Api.Trading.Client.v001.Prices
{
    /// <summary class="BoDoNotDocument">
    /// Namespace documentation
    /// </summary>
    internal class NamespaceDoc
    { }
}
