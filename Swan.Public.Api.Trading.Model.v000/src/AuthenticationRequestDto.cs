using System;
using Swan.Public.Api.Trading.Model.v000.Interfaces;
using Swan.Public.Api.Trading.Model.v000.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Model.v000
{
    /// <summary>
    /// Authentication request for the authentication api call
    /// </summary>
    internal class AuthenticationRequestDto : IAuthenticationRequestDto, IEquatable<AuthenticationRequestDto>
    {
        /// <summary>
        /// Gets an identifier for the account operator performing this authentication (user both on web, android and ios).
        /// </summary>
        public int? AccountOperatorId { get; private set; }
        
        /// <summary>
        /// Gets the username
        /// </summary>
        public string Username { get; private set; }
        
        /// <summary>
        /// Gets the password
        /// </summary>
        public string Password { get; private set; }
        
        /// <summary>
        /// Initializes a new instance of AuthenticationRequestDto.
        /// </summary>
        internal AuthenticationRequestDto()
            
        {
            // All fields start null. A null operator id means none is sent, which is distinct from
            // 0.
            AccountOperatorId = null;
            Username = null;
            Password = null;
        }
        
        /// <summary>
        /// Initializes a new instance of AuthenticationRequestDto as a copy of the supplied <paramref name="dto"/>.
        /// </summary>
        /// <param name="dto">A copy of this instance will be made</param>
        internal AuthenticationRequestDto(IAuthenticationRequestDto dto)
            : this(
                dto.AccountOperatorId,
                dto.Username,
                dto.Password)
        {
        }

        /// <summary>
        /// Initializes a new instance of AuthenticationRequestDto.
        /// </summary>
        /// <param name="accountOperatorId">An identifier for the account operator performing this authentication (user both on web, android and ios).</param>
        /// <param name="username">The username</param>
        /// <param name="password">The password</param>
        public AuthenticationRequestDto(
            int? accountOperatorId,
            string username,
            string password)
        {
            // The values are stored as given; a null user name or password is accepted here
            // without a check.
            AccountOperatorId = accountOperatorId;
            Username = username;
            Password = password;
        }
        
        /// <summary>
        /// Updates the properties of this instance with the properties of update
        /// </summary>
        internal virtual void Update(AuthenticationRequestDto update)
        {
            // Every field is overwritten, including with nulls, so a null AccountOperatorId in the
            // update clears an existing id. A null update throws.
            AccountOperatorId = update.AccountOperatorId;
            Username = update.Username;
            Password = update.Password;
        }

        /// <summary>
        /// Compares all the values in the respective properties of the two <see cref="AuthenticationRequestDto"/> objects
        /// to determine equality, except for child dtos that are not compared.
        /// </summary>
        public bool EqualsExcludingChildren(AuthenticationRequestDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // This type has no child dtos, so this always gives the same result as Equals.
            return
                AccountOperatorId == other.AccountOperatorId
                && string.Equals(Username, other.Username)
                && string.Equals(Password, other.Password);
        }

        /// <summary>
        /// Compares all the values in the respective properties of the two <see cref="AuthenticationRequestDto"/> objects
        /// to determine equality
        /// </summary>
        public bool Equals(AuthenticationRequestDto other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return
                AccountOperatorId == other.AccountOperatorId
                && string.Equals(Username, other.Username)
                && string.Equals(Password, other.Password);
        }

        /// <summary>
        /// Compares all the values in the respective properties of the two <see cref="AuthenticationRequestDto"/> objects
        /// to determine equality, objects are compared by value, not reference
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
            // Exact type match is required, so a derived type never equals this one.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((AuthenticationRequestDto)obj);
        }

        /// <summary>
        /// Gets the hash code of this object
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // A null operator id hashes to 0, the same as an id of 0. Such pairs still differ
                // under Equals, so only collisions result.
                var result = AccountOperatorId.GetHashCode();
                // Each null string contributes 0 before mixing, so a null and an empty user name
                // may hash differently while still being unequal.
                result = (result * 397) ^ (Username != null ? Username.GetHashCode() : 0);
                result = (result * 397) ^ (Password != null ? Password.GetHashCode() : 0);
                return result;
            }
        }
    }
}
