/*
 * Groups the values for editing an order: size, level, optional contingent distances and trailing
 * step, guarantee flags and expiry. Only PriceId, BookingBid and BookingOffer can be set from
 * outside.
 */
using System;

namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    public class OrderEditDto
    {
        public decimal Quantity { get; private set; }
        public decimal Level { get; private set; }
        public decimal? ContingentStopDistance { get; private set; }
        public decimal? ContingentLimitDistance { get; private set; }
        public decimal? TrailingStep { get; private set; }
        public bool IsGuaranteed { get; private set; }
        public bool ContingentIsGuaranteedStop { get; private set; }
        public DateTime? ExpiryDateTime { get; private set; }
        public long PriceId { get; set; }
        public decimal BookingBid { get; set; }
        public decimal BookingOffer { get; set; }
    }
}
