/*
 * Read-only result of a trade booking, keyed by a Guid request id, with a rejection reason, the
 * opened trade, and lists of opened orders and closed trades.
 */
using System;
using System.Collections.Generic;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    #region Interface ITradeBookingResponseDto
    public interface ITradeBookingResponseDto
    {
        Guid RequestId { get; }
        int MarketId { get; }
        string MarketName { get; }
        TradeRejectionReason RejectionReason { get; }
        OpenedTradeDto OpenedTrade { get; }
        IList<OpenedOrderDto> OpenedOrders { get; }
        IList<ClosedTradeDto> ClosedTrades { get; }
    }
    #endregion
}
