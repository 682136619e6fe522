using System;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a single entry in the ledger for the account holder.
    /// </summary>
    public interface IAccountHistoryItemDto
    {
        /// <summary>
        /// Gets the (internal) reference of the activity responsible for the ledger entry.
        /// </summary>
        /// <remarks>
        /// Note that this is not guaranteed to be unique.
        /// </remarks>
        long GeneralLedgerReference { get; }

        /// <summary>
        /// Gets the date/time of the ledger entry.
        /// </summary>
        DateTime Date { get; }

        /// <summary>
        /// Gets the type of ledger entry.
        /// </summary>
        LedgerProcessType LedgerProcessType { get; }

        /// <summary>
        /// Gets the name of market being traded, if this entry was for a trade.
        /// </summary>
        string? MarketName { get; }

        /// <summary>
        /// Gets the opening price of the trade the entry was for, if this entry was for a trade.
        /// </summary>
        decimal? OpeningTradeBookingPrice { get; }

        /// <summary>
        /// Gets the closing price of the trade the entry was for, if this entry was for a trade.
        /// </summary>
        decimal? ClosingTradeBookingPrice { get; }

        /// <summary>
        /// Gets the quantity traded, if this entry was for a trade.
        /// </summary>
        decimal? Quantity { get; }

        /// <summary>
        /// Gets the currency of the associated trading account of the ledger, which may be the instrument currency of a trade.
        /// </summary>
        int CurrencyId { get; }

        /// <summary>
        /// Gets the monetary amount of the ledger entry in the trading account currency (see <see cref="CurrencyId"/>).
        /// </summary>
        decimal Amount { get; }

        /// <summary>
        /// Gets the date/time of the closing trade, if this entry was for a trade closure.
        /// </summary>
        DateTime? TradeMatchBookingDate { get; }

        /// <summary>
        /// Gets the running total of the balance of the ledger at the time of the entry.
        /// </summary>
        /// <remarks>
        /// For the latest item, this is the same as <see cref="IAccountResourcesDto.CashBalance"/>.
        /// </remarks>
        decimal RunningAmount { get; }

        /// <summary>
        /// Gets the exchange rate used for conversion, where the ledger currency differed from the instrument currency of the associated trade.
        /// </summary>
        decimal? ExchangeRate { get; }
    }
}
