/*
 * Input for booking a trade, with the market, currency and quantity, and the price id, bid and
 * offer it is booked against.
 */
namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    #region Interface ITradeBookingRequestDto
    public interface ITradeBookingRequestDto
    {
        int MarketId { get; }
        int CurrencyId { get; }
        decimal Quantity { get; }
        long PriceId { get; }
        decimal BookingBid { get; }
        decimal BookingOffer { get; }
        /// <summary>
        /// These three values are nullable, so a request may omit any of them.
        /// </summary>
        decimal? StopDistance { get; }
        decimal? LimitDistance { get; }
        decimal? TrailingStep { get; }
        bool ForceOpen { get; }
        bool IsGuaranteedStop { get; }
    }
    #endregion
}
