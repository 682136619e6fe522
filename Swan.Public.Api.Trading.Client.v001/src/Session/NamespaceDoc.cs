namespace Swan.Public.Api.Trading.Client.v001.Session
{
    /// <summary class="BoDoNotDocument">
    /// Namespace documentation
    /// </summary>
    internal class NamespaceDoc
    { }
}
