namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    using System;

    using Swan.Public.Api.Trading.Model.v001.Booking;

    /// <summary>
    /// Carries the service's booking reply for a trade to event subscribers.
    /// </summary>
    public class TradeBookingResponseEventArgs : EventArgs
    {
        public TradeBookingResponseDto TradeBookingResponse { get; private set; }

        internal TradeBookingResponseEventArgs(TradeBookingResponseDto tradeBookingResponse)
        {
            TradeBookingResponse = tradeBookingResponse;
        }
    }
}
