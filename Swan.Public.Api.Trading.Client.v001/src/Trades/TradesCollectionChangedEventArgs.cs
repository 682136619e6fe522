/*
 * Event data carrying one trade and the collection action applied to it. Both values are fixed by
 * the internal constructor, so the library creates these instances.
 */
namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    using System;

    using Swan.Public.Api.Trading.Model.v001;
    using Swan.Public.Api.Trading.Model.v001.Booking;

    public class TradesCollectionChangedEventArgs : EventArgs
    {
        public TradeDto Trade { get; private set; }

        public CollectionAction Action { get; private set; }

        internal TradesCollectionChangedEventArgs(TradeDto trade, CollectionAction action)
        {
            Trade = trade;
            Action = action;
        }
    }
}
