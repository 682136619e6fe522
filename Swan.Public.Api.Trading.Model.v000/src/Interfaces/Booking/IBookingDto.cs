using Swan.Public.Api.Trading.Model.v000.Interfaces;

namespace Swan.Public.Api.Trading.Model.v000.Interfaces.Booking
{
    /// <summary>
    /// An overview of the booking containing most important information
    /// </summary>
    internal interface IBookingDto
    {
        /// <summary>
        /// The only member shown; implementers expose it as read-only.
        /// </summary>
        int Id { get; }
    }
}
