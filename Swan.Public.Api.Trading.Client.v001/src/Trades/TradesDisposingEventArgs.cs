namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    using System;

    /// <summary>
    /// Carries the trades collection that is being disposed to handlers of the disposing
    /// notification.
    /// </summary>
    public class TradesDisposingEventArgs : EventArgs
    {
        public ITrades Trades { get; private set; }

        internal TradesDisposingEventArgs(ITrades trades)
        {
            Trades = trades;
        }
    }
}
