/*
 * Supplies two strings describing the client: an identifier and a type.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Providers
{
    public interface IClientInformationProvider
    {
        string ClientIdentifier { get; }

        string ClientType { get; }
    }
}
