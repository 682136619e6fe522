namespace Swan.Public.Api.Trading.Client.v001.Markets
{
    /// <summary class="BoDoNotDocument">
    /// Namespace documentation
    /// </summary>
    internal class NamespaceDoc
    { }
}
