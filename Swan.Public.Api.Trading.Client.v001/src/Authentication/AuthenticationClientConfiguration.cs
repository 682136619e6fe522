/*
 * Holds the authentication endpoint, resolved as Authentication against a base URI, plus an
 * optional account operator id and credentials kept as SecureString references.
 */
using System;
using System.Security;

namespace Swan.Public.Api.Trading.Client.v001.Authentication
{
    internal class AuthenticationClientConfiguration
    {
        public Uri BaseUri { get; private set; }

        public int? AccountOperatorId { get; private set; }

        public SecureString Username { get; private set; }

        public SecureString Password { get; private set; }

        /// <summary>
        /// This constructor leaves AccountOperatorId, Username and Password null.
        /// </summary>
        public AuthenticationClientConfiguration(Uri baseUri)
        {
            BaseUri = new Uri(baseUri, "Authentication");
        }

        public AuthenticationClientConfiguration(Uri baseUri, int? accountOperatorId, SecureString username,
            SecureString password)
            : this(baseUri)
        {
            AccountOperatorId = accountOperatorId;
            Username = username;
            Password = password;
        }
    }
}
