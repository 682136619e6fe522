namespace Swan.Public.Api.Trading.Client.v001.Authentication
{
    /// <summary>
    /// Carries no members; the attribute makes tools that skip generated code ignore this type.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
