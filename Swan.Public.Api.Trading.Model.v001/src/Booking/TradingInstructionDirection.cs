namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Represents the direction of a dealing instruction.
    /// </summary>
    public enum TradingInstructionDirection
    {
        /// <summary>
        /// The instruction is to buy.
        /// </summary>
        Buy = 1,

        /// <summary>
        /// The instruction is to sell.
        /// </summary>
        Sell,
    }
}
