namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Represents the status of a position.
    /// </summary>
    public enum PositionStatus
    {
        /// <summary>
        /// The position is open, having no closing date.
        /// </summary>
        Open = 1,

        /// <summary>
        /// The position is closed.
        /// </summary>
        Closed,

        /// <summary>
        /// One or more orders on the position triggered and it has been closed.
        /// </summary>
        TriggeredOrder
    }
}
