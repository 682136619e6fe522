/*
 * Empty placeholder class in the Trades namespace, with no members.
 */
namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    internal class NamespaceDoc
    {
    }
}
