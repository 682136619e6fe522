using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    /// <summary>
    /// Has the same members as IEditedOrderDto and IOpenedOrderDto but no shared base, so edits
    /// here do not reach them.
    /// </summary>
    public interface ICancelledOrderDto
    {
        InstructionIdentifierDto InstructionIdentifier { get; }

        OrderType OrderType { get; }
        decimal Quantity { get; }
        decimal TriggerPrice { get; }
        OrderStatus Status { get; }
        InstructionIdentifierDto LinkedTradeInstructionIdentifier { get; }
        int CurrencyId { get; }
        decimal Level { get; }
        /// <summary>
        /// Nullable, so it may be absent, unlike Level and Distance.
        /// </summary>
        decimal? ContingentStopDistance { get; }
        decimal? ContingentLimitDistance { get; }
        decimal? TrailingStep { get; }
        DateTime? TriggeringTime { get; }
        bool IsGuaranteed { get; }
        bool ContingentIsGuaranteedStop { get; }
        string Reference { get; }
        DateTime? ExpiryDateTime { get; }
        decimal Distance { get; }
    }
}
