/*
 * Holds a trade direction and a lock flag, and raises property-change notifications for both. When
 * the direction really changes, it also raises DirectionChanged with the old and new values. The
 * constructor assigns both through their setters, so the same rules apply from the start.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.UI.Events;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public class MarketBuySellViewModel : ViewModel
    {
        private TradeDirection _direction;
        private bool _directionLocked;

        public TradeDirection Direction
        {
            get { return _direction; }
            set
            {
                // Assigning the current value does nothing, so neither the notification nor
                // DirectionChanged fires.
                if (_direction != value)
                {
                    // The old value is captured before the field is overwritten, so the event can
                    // report both values.
                    var oldDirection = _direction;
                    var newDirection = value;
                    _direction = newDirection;
                    RaisePropertyChanged(() => Direction);
                    OnDirectionChanged(oldDirection, newDirection);
                }
            }
        }

        public bool DirectionLocked
        {
            get { return _directionLocked; }
            // Only code in the same assembly can lock or unlock the direction; any caller can
            // still set Direction itself.
            internal set
            {
                if (_directionLocked != value)
                {
                    _directionLocked = value;
                    RaisePropertyChanged(() => DirectionLocked);
                }
            }
        }

        public event EventHandler<DirectionChangedEventArgs> DirectionChanged;

        private void OnDirectionChanged(TradeDirection oldDirection, TradeDirection newDirection)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate being invoked.
            var handler = DirectionChanged;
            if (handler != null) handler(this, new DirectionChangedEventArgs(oldDirection, newDirection));
        }


        public MarketBuySellViewModel(TradeDirection direction, bool directionLocked = false)
        {
            Direction = direction;
            DirectionLocked = directionLocked;
        }
    }
}
