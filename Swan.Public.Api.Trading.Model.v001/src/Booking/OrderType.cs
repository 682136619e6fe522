namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Represents the type of order.
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// The order is a stop order, triggering when the price moves against the position.
        /// </summary>
        Stop,

        /// <summary>
        /// The order is a limit order, triggering when the price moves in favour of the position.
        /// </summary>
        Limit
    }
}
