using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    public interface IOrderBookingResponseDto
    {
        Guid RequestId { get; }
        int MarketId { get; }
        string MarketName { get; }
        /// <summary>
        /// Shares OrderRejectionReason with IOrderCancellingResponseDto, not the market-order
        /// reason enum.
        /// </summary>
        OrderRejectionReason RejectionReason { get; }
        OpenedOrderDto OpenedOrder { get; }
    }
}
