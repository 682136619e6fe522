using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    public interface IClosedTradeDto
    {
        InstructionIdentifierDto InstructionIdentifier { get; }
        /// <summary>
        /// ClosedQuantity, OriginalQuantity and RemainingQuantity are separate values; this
        /// interface does not tie them together.
        /// </summary>
        decimal ClosedQuantity { get; }
        decimal OriginalQuantity { get; }
        decimal RemainingQuantity { get; }
        decimal Pnl { get; }
        decimal TradePrice { get; }
        string Reference { get; }
    }
}
