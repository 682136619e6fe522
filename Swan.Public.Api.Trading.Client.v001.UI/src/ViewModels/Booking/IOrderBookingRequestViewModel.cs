using System;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    /// <summary>
    /// Booking order request.
    /// </summary>
    public interface IOrderBookingRequestViewModel
    {
        /// <summary>
        /// Null means the order carries no expiry time.
        /// </summary>
        DateTime? ExpiryDateTime { get; set; }
    }
}
