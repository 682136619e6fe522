/*
 * Production or Demo; Production is 0, so it is the default value.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Session
{
    public enum SessionType
    {
        Production,
        Demo
    }
}
