/*
 * Bindable price distance, made of a decimal amount and a DistanceType, that parses from text,
 * updates from and converts to PriceDistanceDto, and compares by value. Both setters ignore
 * unchanged values; otherwise they raise the MvvmCross property change and then their own plain
 * event, so listeners of either kind see each real change once. Equals and GetHashCode use the
 * same two fields, so equal instances always hash alike.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    using System;
    using System.Linq.Expressions;
    using Base;
    using Swan.Public.Api.Trading.Model.v001;

    public class PriceDistanceViewModel : ViewModel, IUpdatableViewModel<PriceDistanceDto>, IEquatable<PriceDistanceViewModel>
    {
        private decimal _distance;
        private DistanceType _distanceType;
        /// <summary>
        /// A new instance always starts with DistanceType set to Points; call Update to take the
        /// type from a DTO.
        /// </summary>
        public PriceDistanceViewModel(decimal distance)
        {
            Distance = distance;
            DistanceType = DistanceType.Points;
        }
        /// <summary>
        /// Parses a distance string to a view model.
        /// Returns null if the distance is empty or invalid.
        /// </summary>
        public static PriceDistanceViewModel Parse(string distanceString)
        {
            PriceDistanceViewModel viewModel = null;
            decimal distance;

            // Null or empty text skips parsing and gives null; otherwise TryParse reads the text
            // in the current culture's number format, so "12.5" gives a Points distance of 12.5
            // where the period is the decimal separator.
            if (!string.IsNullOrEmpty(distanceString) && decimal.TryParse(distanceString, out distance))
            {
                viewModel = new PriceDistanceViewModel(distance);
            }

            return viewModel;
        }

        /// <summary>
        /// Tries to parse a distance string to a view model.
        /// If passed no values or invalid then the view model will not be applied.
        /// </summary>
        public static bool TryParse(string distanceString, out PriceDistanceViewModel viewModel)
        {
            // Delegates to Parse, so true means Parse returned an instance; on failure viewModel
            // is null.
            viewModel = Parse(distanceString);

            return viewModel != null;
        }

        /// <summary>
        /// Distance is set before DistanceType, so DistanceChanged handlers still see the old type;
        /// a null update throws a NullReferenceException.
        /// </summary>
        public virtual void Update(PriceDistanceDto update)
        {
            Distance = update.Distance;
            DistanceType = update.DistanceType;
        }

        public decimal Distance
        {
            get { return _distance; }
            set
            {
                // Equal values return early, so setting 5 twice raises the events only the first
                // time.
                if (value == _distance) return;


                _distance = value;

                RaisePropertyChanged(() => Distance);

                InvokeDistanceChanged();
            }
        }

        public event EventHandler DistanceChanged;

        private void InvokeDistanceChanged()
        {
            // The delegate is copied to a local, so a handler removed between the null check and
            // the call cannot cause a NullReferenceException.
            var handler = DistanceChanged;

            if (handler != null) handler(this, EventArgs.Empty);
        }

        public DistanceType DistanceType
        {
            get { return _distanceType; }
            set
            {
                if (value == _distanceType) return;


                _distanceType = value;

                RaisePropertyChanged(() => DistanceType);

                InvokeDistanceTypeChanged();
            }
        }

        public event EventHandler DistanceTypeChanged;

        private void InvokeDistanceTypeChanged()
        {
            var handler = DistanceTypeChanged;

            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Copies the two current values into a new DTO; later changes to this view model do not
        /// reach it, because both values are passed as value types.
        /// </summary>
        public PriceDistanceDto ToDto()
        {
            var dto = new PriceDistanceDto(Distance, DistanceType);

            return dto;
        }

        public bool Equals(PriceDistanceViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // Decimal equality ignores scale, so distances of 1.0 and 1.00 with the same type are
            // equal.
            return Distance == other.Distance && DistanceType == other.DistanceType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means a subclass instance never equals a base instance through
            // this overload, even with the same fields.
            if (obj.GetType() != GetType()) return false;

            return Equals((PriceDistanceViewModel)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Equal decimals such as 1.0 and 1.00 hash alike, which keeps the hash consistent
                // with Equals.
                var hashCode = Distance.GetHashCode();
                // Multiplying by 397 before the XOR mixes the two fields: a distance hash of 10
                // and a type whose int value is 1 give 3970 ^ 1 = 3971. In an unchecked block the
                // product wraps instead of throwing.
                hashCode = (hashCode * 397) ^ (int)DistanceType;

                return hashCode;
            }
        }
    }
}
