using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    /// <summary>
    /// Mirrors ICancelledOrderDto and IOpenedOrderDto member for member; there is no common
    /// interface to share the definitions.
    /// </summary>
    public interface IEditedOrderDto
    {
        InstructionIdentifierDto InstructionIdentifier { get; }
        OrderType OrderType { get; }
        decimal Quantity { get; }
        decimal TriggerPrice { get; }
        OrderStatus Status { get; }
        InstructionIdentifierDto LinkedTradeInstructionIdentifier { get; }
        int CurrencyId { get; }
        decimal Level { get; }
        decimal? ContingentStopDistance { get; }
        decimal? ContingentLimitDistance { get; }
        decimal? TrailingStep { get; }
        /// <summary>
        /// Nullable, so it may hold no value.
        /// </summary>
        DateTime? TriggeringTime { get; }
        bool IsGuaranteed { get; }
        bool ContingentIsGuaranteedStop { get; }
        string Reference { get;  }
        DateTime? ExpiryDateTime { get; }
        decimal Distance { get; }
    }
}
