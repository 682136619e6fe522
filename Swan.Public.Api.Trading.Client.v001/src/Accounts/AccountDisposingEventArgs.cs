using System;

namespace Swan.Public.Api.Trading.Client.v001.Accounts
{
    /// <summary>
    /// EventArgs for the TradingApiClient.AccountDisposing event.
    /// </summary>
    public class AccountDisposingEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountDisposingEventArgs"/> class.
        /// </summary>
        /// <param name="account">The trading account.</param>
        internal AccountDisposingEventArgs(IAccount account)
        {
            // Stored as given, with no null check.
            Account = account;
        }

        /// <summary>
        /// Gets the trading account that is about to be disposed.
        /// </summary>
        public IAccount Account { get; private set; }
    }
}
