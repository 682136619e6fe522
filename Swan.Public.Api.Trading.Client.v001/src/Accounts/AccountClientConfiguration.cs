/*
 * Holds the account endpoint, resolved as the relative path Account against a base URI.
 */
using System;

namespace Swan.Public.Api.Trading.Client.v001.Accounts
{
    internal class AccountClientConfiguration
    {
        public Uri BaseUri { get; set; }

        public AccountClientConfiguration(Uri baseUri)
        {
            BaseUri = new Uri(baseUri, "Account");
        }
    }
}
