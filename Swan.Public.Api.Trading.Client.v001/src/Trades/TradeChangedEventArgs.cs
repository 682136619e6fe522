namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    using System;

    using Swan.Public.Api.Trading.Model.v001.Booking;

    /// <summary>
    /// Carries the trade DTO as it stands after a change.
    /// </summary>
    public class TradeChangedEventArgs : EventArgs
    {
        public TradeDto Trade { get; private set; }

        internal TradeChangedEventArgs(TradeDto trade)
        {
            Trade = trade;
        }
    }
}
