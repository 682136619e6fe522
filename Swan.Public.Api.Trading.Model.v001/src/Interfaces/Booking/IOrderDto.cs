/*
 * Describes a booked order through read-only properties: its instruction identifier, accounts,
 * market, type, quantity, trigger price, level, status and reference, the linked trade's
 * identifier, and optional contingent stop, limit, trailing and expiry values.
 */
using Swan.Public.Api.Trading.Model.v001.Booking;
using System;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    #region Interface IOrderDto
    public interface IOrderDto
    {
        InstructionIdentifierDto InstructionIdentifier { get; }
        int AccountId { get; }
        int TradingAccountId { get; }
        int MarketId { get; }
        string MarketName { get; }
        OrderType OrderType { get; }
        decimal Quantity { get; }
        decimal TriggerPrice { get; }
        OrderStatus Status { get; }
        InstructionIdentifierDto LinkedTradeInstructionIdentifier { get; }
        int CurrencyId { get; }
        decimal Level { get; }
        /// <summary>
        /// These values are nullable, so an order may carry none of them.
        /// </summary>
        decimal? ContingentStopDistance { get; }
        decimal? ContingentLimitDistance { get; }
        decimal? TrailingStep { get; }
        DateTime? TriggeringTime { get; }
        bool IsGuaranteed { get; }
        bool ContingentIsGuaranteedStop { get; }
        string Reference { get; }
        DateTime? ExpiryDateTime { get; }
    }
    #endregion
}
