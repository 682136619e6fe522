using System;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    public interface IBookingRequestAcknowledgementDto
    {
        /// <summary>
        /// Same Guid type as RequestId on the booking and cancelling responses.
        /// </summary>
        Guid RequestId { get; }
    }
}
