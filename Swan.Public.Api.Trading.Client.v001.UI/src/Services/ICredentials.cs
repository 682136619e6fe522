/*
 * Read-only username and password, as returned by ICredentialsService.LoadCredentials.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    public interface ICredentials
    {
        string Username { get; }

        string Password { get; }
    }
}
