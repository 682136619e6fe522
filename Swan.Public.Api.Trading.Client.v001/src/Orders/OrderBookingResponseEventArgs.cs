/*
 * Wraps an order booking response as EventArgs for event handlers; only this assembly can
 * construct it, and handlers cannot reassign the response.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
    public class OrderBookingResponseEventArgs : EventArgs
    {
        public OrderBookingResponseDto OrderBookingResponse { get; private set; }

        internal OrderBookingResponseEventArgs(OrderBookingResponseDto orderBookingResponse)
        {
            OrderBookingResponse = orderBookingResponse;
        }
    }
}
