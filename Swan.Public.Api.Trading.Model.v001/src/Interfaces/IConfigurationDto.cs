using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents configuration flags for this connection.
    /// </summary>
    public interface IConfigurationDto
    {
        /// <summary>
        /// Gets a value indicating whether the client account is forced to use the market base currency for CFDs.
        /// </summary>
        bool ForceMarketBaseCurrencyForCfds { get; }

        /// <summary>
        /// Gets the currencies that the client account supports.
        /// </summary>
        /// <remarks>
        /// This is a collection of currency IDs/names, and not reduced to only currencies that the client actually has trading accounts in.
        /// It is recommended that the caller instead refers to the <see cref="TradingAccountDto.Currencies"/> collection for available
        /// currencies for a trading account type.
        /// </remarks>
        IDictionary<int, CurrencyDto> Currencies { get; }

        /// <summary>
        /// Gets a value indicating whether charts can be retrieved for this account.
        /// </summary>
        bool ChartsAvailable { get; }

        /// <summary>
        /// Gets the list of available language codes for this account.
        /// </summary>
        /// <remarks>
        /// EN-GB (English) is always available.
        /// </remarks>
        IList<string> AvailableLanguageCodes { get; }
    }
}
