namespace Swan.Public.Api.Trading.Model.v000.Interfaces
{
    /// <summary>
    /// Authentication request for the authentication api call
    /// </summary>
    internal interface IAuthenticationRequestDto
    {
        /// <summary>
        /// Null means no operator id was given, which is distinct from 0.
        /// </summary>
        int? AccountOperatorId { get; }
        /// <summary>
        /// The copy constructor reads all three members as they are, without validation.
        /// </summary>
        string Username { get; }
        string Password { get; }
    }
}
