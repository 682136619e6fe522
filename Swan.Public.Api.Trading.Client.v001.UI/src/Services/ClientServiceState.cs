/*
 * Login progress of the client service, numbered from 1, so a default zero value matches no
 * member.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    public enum ClientServiceState
    {
        LoggedOut = 1,
        LoggedIn,
        AccountSelected,
    }
}
