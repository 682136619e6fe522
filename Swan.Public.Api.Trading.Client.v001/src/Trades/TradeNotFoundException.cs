namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    using System;

    using Swan.Public.Api.Trading.Model.v001.Booking;

    /// <summary>
    /// Raised when a trade lookup by instruction identifier fails. The identifier that failed is
    /// kept for callers.
    /// </summary>
    public class TradeNotFoundException : Exception
    {
        public InstructionIdentifierDto InstructionIdentifier { get; private set; }

        internal TradeNotFoundException(string message, InstructionIdentifierDto instructionIdentifier) : base(message)
        {
            InstructionIdentifier = instructionIdentifier;
        }
    }
}
