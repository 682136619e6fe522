namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Represents the status of an order.
    /// </summary>
    public enum OrderStatus
    {
        /// <summary>
        /// The order is active, and awaiting execution.
        /// </summary>
        Active,

        /// <summary>
        /// The order has been filled.
        /// </summary>
        Filled,

        /// <summary>
        /// The order was cancelled. Note this is used instead of the 'Cancelling' state, even for orders that were cancelled due to
        /// expiry.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The order has expired.
        /// </summary>
        Expired,

        /// <summary>
        /// The order is not yet live (Connect only).
        /// </summary>
        AwaitingApproval
    }
}
