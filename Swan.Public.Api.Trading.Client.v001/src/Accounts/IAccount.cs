/*
 * Describes a disposable account that adds live resources, trading flags, and change and disposal
 * events to the account data contract.
 */
using System;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.Accounts
{
    public interface IAccount : IAccountDto, IDisposable
    {
        AccountResourcesDto Resources { get; }
        bool CanTrade { get; }
        bool CanPlaceOrder { get; }

        event EventHandler<AccountResourcesUpdatedEventArgs> AccountResourcesUpdated;
        /// <summary>
        /// Occurs when the account currently being traded has been disposed.
        /// </summary>
        event EventHandler<AccountDisposingEventArgs> AccountDisposing;
    }

    /// <summary>
    /// Names the two cases in which a single active trading account cannot be chosen.
    /// </summary>
    public enum TradingAccountExceptionReason
    {
        NoActiveTradingAccounts,
        MultipleActiveTradingAccounts
    }
}
