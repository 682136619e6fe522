/*
 * Tracks a decimal value together with the direction of its last change, for showing whether the
 * value moved up or down.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    using UI.ViewModels.Base;
    using Extensions;

    public class DirectionalValueViewModel : ViewModel
    {
        private decimal _value;

        public DirectionalValueViewModel()
        {
        }

        public DirectionalValueViewModel(decimal value)
        {
            Update(value);
        }

        public void Update(decimal value)
        {
            Value = value;
        }

        public decimal Value
        {
            get { return _value; }
            set
            {
                // Direction is computed against the previous value before it is stored and is set
                // on every assignment: 1.5 then 1.2 gives Down, and assigning 1.2 again gives None
                // without raising Value.
                if (value > _value)
                {
                    Direction = PriceDirection.Up;
                }
                else if (value < _value)
                {
                    Direction = PriceDirection.Down;
                }
                else
                {
                    Direction = PriceDirection.None;
                }
                if (value != _value)
                {
                    _value = value;
                    // This class only ever sets the flag to true; nothing here clears it.
                    ValueChanged = true;
                    RaisePropertyChanged(() => Value);
                    RaisePropertyChanged(() => SignedValue);
                }
            }
        }

        public string SignedValue
        {
            // Formatted from the stored field by the ToSignedValue extension.
            get { return _value.ToSignedValue(); }
        }

        public bool ValueChanged { get; set; }

        private PriceDirection _direction;

        public PriceDirection Direction
        {
            get { return _direction; }
            set
            {
                if (value != _direction)
                {
                    _direction = value;
                    RaisePropertyChanged(() => Direction);
                }
            }
        }

        public decimal ToDto()
        {
            return Value;
        }
    }
}
