using System;
using System.Collections.Generic;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    public interface IMarketOrderBookingResponseDto
    {
        Guid RequestId { get; }
        int MarketId { get; }
        string MarketName { get; }
        /// <summary>
        /// Uses MarketOrderRejectionReason, not the OrderRejectionReason of order responses; a
        /// non-nullable enum, so it always holds a value.
        /// </summary>
        MarketOrderRejectionReason RejectionReason { get; }
        OpenedTradeDto OpenedTrade { get; }
        IList<OpenedOrderDto> OpenedOrders { get; }
        IList<ClosedTradeDto> ClosedTrades { get; }
    }
}
