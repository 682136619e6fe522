/*
 * Describes an order that raises property change notifications. Its identity, market, type, status
 * and trigger details are read-only. Its quantity, level, contingent stop and limit distances,
 * trailing step, guarantee flags and expiry can be set.
 */
using System;
using System.ComponentModel;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.EditableModel.Booking
{
    public interface IEditableOrder : INotifyPropertyChanged
    {
        InstructionIdentifierDto InstructionIdentifier { get; }
        int AccountId { get; }
        int TradingAccountId { get; }
        int MarketId { get; }
        string MarketName { get; }

        OrderType OrderType { get; }
        decimal Quantity { get; set; }
        decimal TriggerPrice { get; }
        OrderStatus Status { get; }
        InstructionIdentifierDto LinkedTradeInstructionIdentifier { get; }
        int CurrencyId { get; }
        decimal Level { get; set; }
        /// <summary>
        /// The contingent distances and the trailing step are nullable, so each can be left without
        /// a value.
        /// </summary>
        Decimal? ContingentStopDistance { get; set; }
        Decimal? ContingentLimitDistance { get; set; }
        Decimal? TrailingStep { get; set; }
        DateTime? TriggeringTime { get; }
        bool IsGuaranteed { get; set; }
        bool ContingentIsGuaranteedStop { get; set; }
        string Reference { get; }
        DateTime? ExpiryDateTime { get; set; }
    }
}
