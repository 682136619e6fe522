/*
 * Carries a trade direction change as event data: the constructor records the previous and the new
 * TradeDirection, and subscribers can read both but not change them.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Events
{
    using System;

    using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

    public class DirectionChangedEventArgs : EventArgs
    {
        public DirectionChangedEventArgs(TradeDirection oldDirection, TradeDirection newDirection)
        {
            OldDirection = oldDirection;
            NewDirection = newDirection;
        }

        public TradeDirection OldDirection { get; private set; }

        public TradeDirection NewDirection { get; private set; }
    }
}
