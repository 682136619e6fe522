using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces.Booking
{
    public interface IOrderCancellingResponseDto
    {
        Guid RequestId { get; }
        int MarketId { get; }
        string MarketName { get; }
        OrderRejectionReason RejectionReason { get; }
        /// <summary>
        /// Class reference, so it may be null; RejectionReason is a non-nullable enum.
        /// </summary>
        CancelledOrderDto CancelledOrder { get; }
    }
}
