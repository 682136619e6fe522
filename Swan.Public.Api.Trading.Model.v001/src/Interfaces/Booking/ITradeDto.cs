/*
 * Read-only view of a booked trade: its instruction identifier, accounts, market, quantity,
 * booking time and price, current price, open profit and loss, currency, margin, reference and
 * status.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    #region Interface ITradeDto
    public interface ITradeDto
    {
        InstructionIdentifierDto InstructionIdentifier { get; }
        int AccountId { get; }
        int TradingAccountId { get; }
        int MarketId { get; }
        string MarketName { get; }
        decimal Quantity { get; }
        DateTime BookingTime { get; }
        decimal CurrentPrice { get; }
        decimal OpenPnl { get; }
        int CurrencyId { get; }
        decimal MarginRequirement { get; }
        decimal BookingPrice { get; }
        /// <summary>
        /// Only a flag: the linked orders themselves are not exposed here.
        /// </summary>
        bool HasLinkedOrders { get; }
        string Reference { get; }
        TradeStatus Status { get; }
    }
    #endregion
}
