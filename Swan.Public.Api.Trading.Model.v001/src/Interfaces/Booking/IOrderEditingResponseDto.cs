/*
 * Read-only result of an order edit, keyed by a Guid request id, carrying the market, a rejection
 * reason and the edited order.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    #region Interface IOrderEditingResponseDto
    public interface IOrderEditingResponseDto
    {
        Guid RequestId { get; }
        int MarketId { get; }
        string MarketName { get; }
        OrderRejectionReason RejectionReason { get; }
        EditedOrderDto EditedOrder { get; }
    }
    #endregion
}
