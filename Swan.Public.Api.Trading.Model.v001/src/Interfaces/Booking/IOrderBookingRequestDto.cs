using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    public interface IOrderBookingRequestDto
    {
        int MarketId { get; }

        int CurrencyId { get; }

        decimal Quantity { get; }

        decimal Level { get; }

        /// <summary>
        /// Class reference, so it may be null; the distances and ExpiryDateTime below are nullable
        /// too.
        /// </summary>
        InstructionIdentifierDto LinkedTradeInstructionIdentifier { get; }

        decimal? ContingentStopDistance { get; }

        decimal? ContingentLimitDistance { get; }

        decimal? TrailingStep { get; }

        bool ForceOpen { get; }

        bool IsGuaranteedStop { get; }

        bool ContingentIsGuaranteedStop { get; }

        /// <summary>
        /// A 64-bit id sent alongside BookingBid and BookingOffer.
        /// </summary>
        long PriceId { get; }

        decimal BookingBid { get; }

        decimal BookingOffer { get; }

        DateTime? ExpiryDateTime { get; }
    }
}
