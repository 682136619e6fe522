using Swan.Public.Api.Trading.Model.v000;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a successful response to an authentication request.
    /// </summary>
    internal interface IAuthenticationResponseDto
    {
        /// <summary>
        /// Gets the object for passing authenticated requests.
        /// </summary>
        AuthenticationDto Authentication { get; }

        /// <summary>
        /// Gets connection configuration.
        /// </summary>
        ConfigurationDto Configuration { get; }

        /// <summary>
        /// Gets the account health.
        /// </summary>
        AccountRestrictionsDto AccountRestrictions { get; }
    }
}
