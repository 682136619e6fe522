using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a collection of settings related to one of the client's trading accounts.
    /// </summary>
    public interface ITradingAccountDto
    {
        /// <summary>
        /// Gets the trading account ID.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the client account ID.
        /// A second int beside Id; keep the two apart when mapping.
        /// </summary>
        int AccountId { get; }

        /// <summary>
        /// Gets the account product type.
        /// </summary>
        ProductType AccountType { get; }

        /// <summary>
        /// Gets the available currency IDs for this account type.
        /// </summary>
        IList<CurrencyDto> Currencies { get; }

        /// <summary>
        /// Gets the order settings for the account.
        /// </summary>
        OrderSettingsDto OrderSettings { get; }

        /// <summary>
        /// Gets the settings relating to limited-risk trading.
        /// </summary>
        LimitedRiskSettingsDto LimitedRiskSettings { get; }
    }
}
