/*
 * Reports one order change to handlers as the affected order plus the CollectionAction applied to
 * it; internal code sets both once, and handlers can only read them.
 */
using System;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
    public class OrdersCollectionChangedEventArgs : EventArgs
    {
        public OrderDto Order { get; private set; }

        public CollectionAction Action { get; private set; }

        internal OrdersCollectionChangedEventArgs(OrderDto order, CollectionAction action)
        {
            Order = order;
            Action = action;
        }
    }
}
