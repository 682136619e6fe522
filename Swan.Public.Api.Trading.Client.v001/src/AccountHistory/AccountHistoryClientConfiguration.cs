/*
 * Holds the account history endpoint, resolved as the relative path AccountHistory against a base
 * URI.
 */
using System;

namespace Swan.Public.Api.Trading.Client.v001.AccountHistory
{
    internal class AccountHistoryClientConfiguration
    {
        public Uri BaseUri { get; set; }

        public AccountHistoryClientConfiguration(Uri baseUri)
        {
            BaseUri = new Uri(baseUri, "AccountHistory");
        }
    }
}
