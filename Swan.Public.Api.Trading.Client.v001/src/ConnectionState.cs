/*
 * Connection states, numbered from 1, so the default value of zero is not a named state.
 */
namespace Swan.Public.Api.Trading.Client.v001
{
    public enum ConnectionState
    {
        LoggedOut = 1,
        Connected = 2,
        Disconnected = 3
    }
}
