namespace Swan.Public.Api.Trading.Model.v000
{
    /// <summary>
    /// This file simply houses the namespace documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
