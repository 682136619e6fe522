namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    using System;

    /// <summary>
    /// Carries the single trade that is being disposed to handlers of the disposing notification.
    /// </summary>
    public class TradeDisposingEventArgs : EventArgs
    {
        public ITrade Trade { get; private set; }

        internal TradeDisposingEventArgs(ITrade trade)
        {
            Trade = trade;
        }
    }
}
