/*
 * Empty internal class with a parameterless constructor and no state or behaviour.
 */
namespace Swan.Public.Api.Trading.Client.v001
{
    internal class NamespaceDoc
    {
        public NamespaceDoc()
        {
        }
    }
}
