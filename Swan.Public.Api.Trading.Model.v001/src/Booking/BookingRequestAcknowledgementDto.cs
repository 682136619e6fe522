using System;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

#nullable disable
namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// The server's immediate answer to a booking, edit or cancel request. The result itself
    /// arrives later on the stream, carrying the same RequestId.
    /// </summary>
    public class BookingRequestAcknowledgementDto : IBookingRequestAcknowledgementDto, IEquatable<BookingRequestAcknowledgementDto>
    {
        public Guid RequestId { get; private set; }

        internal BookingRequestAcknowledgementDto()
        {
        }

        public BookingRequestAcknowledgementDto(Guid requestId)
        {
            RequestId = requestId;
        }

        /// <summary>
        /// Copies the id in place. update must not be null. Changing RequestId on an instance kept
        /// in a hashed collection breaks lookups.
        /// </summary>
        internal virtual void Update(BookingRequestAcknowledgementDto update)
        {
            RequestId = update.RequestId;
        }

        /// <summary>
        /// Equality uses only RequestId, the value that links this acknowledgement to the result
        /// that arrives later on the stream.
        /// </summary>
        public bool Equals(BookingRequestAcknowledgementDto other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return RequestId == other.RequestId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((BookingRequestAcknowledgementDto)obj);
        }

        public override int GetHashCode()
        {
            return RequestId.GetHashCode();
        }
    }
}
