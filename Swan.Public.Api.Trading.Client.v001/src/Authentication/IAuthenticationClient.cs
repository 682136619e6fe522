namespace Swan.Public.Api.Trading.Client.v001.Authentication
{
    /// <summary>
    /// Base of the authenticated clients.
    /// </summary>
    internal interface IAuthenticationClient
    {
    }
}
