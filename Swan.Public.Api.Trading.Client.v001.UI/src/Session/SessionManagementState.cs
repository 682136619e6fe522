/*
 * Connection states, numbered from 1, that are reported through ISessionManager.StateChanged.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Session
{
    public enum SessionManagementState
    {
        LoggedOut = 1,
        Connected = 2,
        Reconnecting = 3,
        Disconnected = 4
    }
}
