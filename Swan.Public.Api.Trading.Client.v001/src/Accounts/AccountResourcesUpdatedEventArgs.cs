using System;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Accounts
{
    /// <summary>
    /// EventArgs for the TradingApiClient.AccountResourcesUpdated event.
    /// </summary>
    public class AccountResourcesUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the account resources carried by the event; it is set only by the constructor.
        /// </summary>
        public AccountResourcesDto AccountResources { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountResourcesUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="accountResources">The account resources.</param>
        internal AccountResourcesUpdatedEventArgs(AccountResourcesDto accountResources)
        {
            // Stored as given, with no null check.
            AccountResources = accountResources;
        }
    }
}
