namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a snapshot of the account holder's trading account resources for their base currency.
    /// </summary>
    public interface IAccountResourcesDto
    {
        /// <summary>
        /// Gets the external client account ID.
        /// </summary>
        int ClientAccountId { get; }

        /// <summary>
        /// Gets the cash balance in the account's base currency.
        /// </summary>
        decimal CashBalance { get; }

        /// <summary>
        /// Gets the unrealised profit/loss in the account's base currency.
        /// </summary>
        decimal OpenPnl { get; }

        /// <summary>
        /// Gets the net equity (<see cref="CashBalance"/> + <see cref="OpenPnl"/>) in the account's base currency.
        /// </summary>
        decimal NetEquity { get; }

        /// <summary>
        /// Gets the total margin requirement for open trades in the account's base currency.
        /// </summary>
        decimal MarginRequirement { get; }

        /// <summary>
        /// Gets the available balance for new trades in the account's base currency.
        /// </summary>
        decimal AvailableBalance { get; }

        /// <summary>
        /// Gets additional credit in the account's base currency which reduces margin requirements (but not <see cref="AvailableBalance"/>).
        /// </summary>
        decimal Credit { get; }

        /// <summary>
        /// Gets the total waived deposits in account's base currency.
        /// </summary>
        decimal WaivedDeposit { get; }

        /// <summary>
        /// Gets the total position of the client across all markets as a percentage of resources.
        /// </summary>
        decimal TotalPosition { get; }
    }
}
