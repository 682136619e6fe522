using System;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Model.v000.Interfaces;
using Swan.Public.Api.Trading.Model.v000.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v000
{
    /// <summary>
    /// Response to the authentication api call
    /// </summary>
    internal class AuthenticationDto : IAuthenticationDto, IEquatable<AuthenticationDto>
    {
        /// <summary>
        /// Gets the unique id of the agent
        /// </summary>
        public int AgentId { get; private set; }
        
        /// <summary>
        /// Gets the unique identifier of client account accessing the api
        /// </summary>
        public int ClientAccountId { get; private set; }
        
        /// <summary>
        /// Gets an identifier for the account operator performing this authentication (user both on web, android and ios).
        /// </summary>
        public int AccountOperatorId { get; private set; }
        
        /// <summary>
        /// Gets the authentication token
        /// </summary>
        public string Token { get; private set; }
        
        /// <summary>
        /// Gets the configuration used to connect to lightstreamer servers
        /// </summary>
        public LightstreamerConfigurationDto LightstreamerConfiguration { get; private set; }
        
        /// <summary>
        /// Gets the single sign-on token to be used with external clients
        /// </summary>
        public string SsoToken { get; private set; }
        
        /// <summary>
        /// Initializes a new instance of AuthenticationDto.
        /// </summary>
        internal AuthenticationDto()
            
        {
            // A fresh instance starts with an empty configuration object rather than null, so that
            // Update can merge into it without a null check.
            AgentId = 0;
            ClientAccountId = 0;
            AccountOperatorId = 0;
            Token = null;
            LightstreamerConfiguration = new Swan.Api.Model.LightstreamerConfigurationDto(); 
            SsoToken = null;
        }
        
        /// <summary>
        /// Initializes a new instance of AuthenticationDto as a copy of the supplied <paramref name="dto"/>.
        /// </summary>
        /// <param name="dto">A copy of this instance will be made</param>
        internal AuthenticationDto(IAuthenticationDto dto)
            : this(
                dto.AgentId,
                dto.ClientAccountId,
                dto.AccountOperatorId,
                dto.Token,
                dto.LightstreamerConfiguration,
                dto.SsoToken)
        {
        }

        /// <summary>
        /// Initializes a new instance of AuthenticationDto.
        /// </summary>
        /// <param name="agentId">The unique id of the agent</param>
        /// <param name="clientAccountId">The unique identifier of client account accessing the api</param>
        /// <param name="accountOperatorId">An identifier for the account operator performing this authentication (user both on web, android and ios).</param>
        /// <param name="token">The authentication token</param>
        /// <param name="lightstreamerConfiguration">The configuration used to connect to lightstreamer servers</param>
        /// <param name="ssoToken">The single sign-on token to be used with external clients</param>
        public AuthenticationDto(
            int agentId,
            int clientAccountId,
            int accountOperatorId,
            string token,
            LightstreamerConfigurationDto lightstreamerConfiguration,
            string ssoToken)
        {
            AgentId = agentId;
            ClientAccountId = clientAccountId;
            AccountOperatorId = accountOperatorId;
            Token = token;
            // The reference is stored as given, so the copy constructor leaves both instances
            // sharing one configuration object, and later changes to it show through both.
            LightstreamerConfiguration = lightstreamerConfiguration;
            SsoToken = ssoToken;
        }
        
        /// <summary>
        /// Updates the properties of this instance with the properties of update
        /// (recursively for properties that are DTO's())
        /// </summary>
        internal virtual void Update(AuthenticationDto update)
        {
            // Update expects a non-null argument; a null update throws on the first read.
            AgentId = update.AgentId;
            ClientAccountId = update.ClientAccountId;
            AccountOperatorId = update.AccountOperatorId;
            Token = update.Token;
            // The configuration is merged into the existing object rather than replaced. This
            // throws if this instance holds a null configuration, and it changes any other
            // instance sharing that object.
            LightstreamerConfiguration.Update(update.LightstreamerConfiguration);
            SsoToken = update.SsoToken;
        }

        /// <summary>
        /// Compares all the values in the respective properties of the two <see cref="AuthenticationDto"/> objects
        /// to determine equality, except for child dtos that are not compared.
        /// </summary>
        public bool EqualsExcludingChildren(AuthenticationDto other)
        {
            // Null is never equal, and the same reference is always equal without comparing
            // fields.
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The configuration is left out here, so two replies that differ only in stream
            // settings still count as equal.
            return
                AgentId == other.AgentId
                && ClientAccountId == other.ClientAccountId
                && AccountOperatorId == other.AccountOperatorId
                && string.Equals(Token, other.Token)
                && string.Equals(SsoToken, other.SsoToken);
        }

        /// <summary>
        /// Compares all the values in the respective properties of the two <see cref="AuthenticationDto"/> objects
        /// to determine equality
        /// </summary>
        public bool Equals(AuthenticationDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The configuration is compared through its own Equals, which treats two nulls as
            // equal and a null and a non-null as different.
            return
                AgentId == other.AgentId
                && ClientAccountId == other.ClientAccountId
                && AccountOperatorId == other.AccountOperatorId
                && string.Equals(Token, other.Token)
                && Equals(LightstreamerConfiguration, other.LightstreamerConfiguration)
                && string.Equals(SsoToken, other.SsoToken);
        }

        /// <summary>
        /// Compares all the values in the respective properties of the two <see cref="AuthenticationDto"/> objects
        /// to determine equality, objects are compared by value, not reference (recursively for properties that are DTO's())
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact type match is required, so an instance of a derived class never equals a base
            // instance even with the same field values.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((AuthenticationDto)obj);
        }

        /// <summary>
        /// Gets the hash code of this object
        /// </summary>
        public override int GetHashCode()
        {
            // Wraparound is allowed on purpose, since repeated multiplying by 397 soon overflows
            // int. For example, 3 * 397 ^ 5 gives 1191 ^ 5 = 1186.
            unchecked
            {
                // Every field that Equals compares goes into the hash, so equal instances always
                // hash alike. Since the fields have private setters but Update changes them, the
                // hash changes after an update while the instance sits in a hashed collection.
                var result = AgentId;
                result = (result * 397) ^ ClientAccountId;
                result = (result * 397) ^ AccountOperatorId;
                result = (result * 397) ^ (Token != null ? Token.GetHashCode() : 0);
                // The configuration's own hash is used, and a null configuration contributes 0.
                result = (result * 397) ^ (LightstreamerConfiguration != null ? LightstreamerConfiguration.GetHashCode() : 0);
                result = (result * 397) ^ (SsoToken != null ? SsoToken.GetHashCode() : 0);
                return result;
            }
        }
    }
}
