using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a client or sub user account.
    /// </summary>
    public interface IAccountDto
    {
        /// <summary>
        /// Gets the client account ID.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the name of the account. This may be <c>null</c> where the client has not supplied a display name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the collection of trading accounts for this client.
        /// </summary>
        IList<TradingAccountDto> TradingAccounts { get; }

        /// <summary>
        /// Gets the time adjustment (offset) in minutes from GMT for the account's time zone.
        /// </summary>
        double UtcOffsetMinutes { get; }

        /// <summary>
        /// Gets the BCP 47 language code of the account's preferred language.
        /// </summary>
        string PreferredLanguageCode { get; }

        /// <summary>
        /// Gets the client account's chosen currency ID (not trading account), or 0 if none set.
        /// </summary>
        int CurrencyId { get; }
    }
}
