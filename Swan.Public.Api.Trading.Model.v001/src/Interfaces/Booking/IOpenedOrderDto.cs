using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    /// <summary>
    /// Same members as ICancelledOrderDto and IEditedOrderDto; a change to one leaves the other two
    /// as they were.
    /// </summary>
    public interface IOpenedOrderDto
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
        /// Nullable distances, unlike the plain decimal Distance.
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
