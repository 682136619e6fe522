namespace Swan.Public.Api.Trading.Client.v001.Factory
{
    /// <content>
    /// Trading API: Client Factory
    /// </content>
    internal class NamespaceDoc
    {
    }
}
