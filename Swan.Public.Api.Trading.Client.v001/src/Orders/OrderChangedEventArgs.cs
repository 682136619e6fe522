using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
    /// <summary>
    /// Event Args for <see cref="OrderClient.OrderChanged"/> event.
    /// </summary>
    public class OrderChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Order that changed.
        /// </summary>
        public OrderDto Order { get; private set; }

        /// <summary>
        /// Instantiates this class.
        /// </summary>
        internal OrderChangedEventArgs(OrderDto order)
        {
            // The order is stored as given, with no null check. Handlers see the same instance.
            Order = order;
        }
    }
}
