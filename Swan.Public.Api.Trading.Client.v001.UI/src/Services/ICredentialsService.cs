/*
 * Saves, clears and loads a username and password; every call takes a SessionType, so credentials
 * are handled per session type.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using Swan.Public.Api.Trading.Client.v001.UI.Session;

    public interface ICredentialsService
    {
        void SaveCredentials(string username, string password, SessionType sessionType);

        void ClearCredentials(SessionType sessionType);

        ICredentials LoadCredentials(SessionType sessionType);
    }
}
