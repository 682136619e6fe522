/*
 * Wraps a market order booking response as EventArgs for event handlers; only this assembly can
 * construct it, and handlers can read the response but not reassign it.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.MarketOrders
{
    public class MarketOrderBookingResponseEventArgs : EventArgs
    {
        public MarketOrderBookingResponseDto MarketOrderBookingResponse { get; private set; }

        internal MarketOrderBookingResponseEventArgs(MarketOrderBookingResponseDto marketOrderBookingResponse)
        {
            MarketOrderBookingResponse = marketOrderBookingResponse;
        }
    }
}
