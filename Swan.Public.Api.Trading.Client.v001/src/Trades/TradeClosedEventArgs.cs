namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    using System;

    using Swan.Public.Api.Trading.Model.v001.Booking;

    /// <summary>
    /// Carries the trade DTO as it stood when the trade was closed.
    /// </summary>
    public class TradeClosedEventArgs : EventArgs
    {
        public TradeDto Trade { get; private set; }

        internal TradeClosedEventArgs(TradeDto trade)
        {
            Trade = trade;
        }
    }
}
