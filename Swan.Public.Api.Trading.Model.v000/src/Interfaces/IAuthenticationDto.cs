/*
 * Defines the getter-only shape of an authentication response, which AuthenticationDto's copy
 * constructor reads property by property to build a new instance.
 */
using Swan.Api.Model;

namespace Swan.Public.Api.Trading.Model.v000.Interfaces
{
    /// <summary>
    /// Response to the authentication api call
    /// </summary>
    internal interface IAuthenticationDto
    {
        int AgentId { get; }
        int ClientAccountId { get; }
        int AccountOperatorId { get; }
        string Token { get; }
        LightstreamerConfigurationDto LightstreamerConfiguration { get; }
        string SsoToken { get; }
    }
}
