using System;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;
using MarketPriceSummaryDto = Swan.Public.Api.Trading.Model.v001.MarketPriceSummaryDto;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class MarketPriceSummaryViewModel :
        ViewModel,
        IUpdatableViewModel<MarketPriceSummaryDto>,
        IEquatable<MarketPriceSummaryViewModel>
    {
        #region Constructors

        /// <summary>
        /// The DTO must not be null. The child view models are created before Update because Update
        /// calls Update on each one and would throw on a null child.
        /// </summary>
        public MarketPriceSummaryViewModel(MarketPriceSummaryDto marketPriceSummary)
        {
            Bid = new DirectionalValueViewModel(marketPriceSummary.Bid);
            Ask = new DirectionalValueViewModel(marketPriceSummary.Ask);
            ChangeOnDay = new DirectionalValueViewModel(marketPriceSummary.ChangeOnDay);
            ChangeOnDayPercentage = new DirectionalValueViewModel(marketPriceSummary.ChangeOnDayPercentage);
            State = new MarketPriceStateViewModel(marketPriceSummary.State);

            Update(marketPriceSummary);
        }

        #endregion

        #region Update Methodology

        /// <summary>
        /// Bid and Ask are mutated in place by Update, so their setters never run. These calls make
        /// bindings re-read them.
        /// </summary>
        private void CustomUpdate(MarketPriceSummaryDto update)
        {
            //Send notifications for elements handled in a custom way
            RaisePropertyChanged(() => Bid);
            RaisePropertyChanged(() => Ask);
        }

        /// <summary>
        /// Children are refreshed in place rather than replaced, so their setters and Changed
        /// events do not fire from here. Id raises only when the value differs.
        /// </summary>
        public virtual void Update(MarketPriceSummaryDto update)
        {
            Id = update.Id;
            Bid.Update(update.Bid);
            Ask.Update(update.Ask);
            ChangeOnDay.Update(update.ChangeOnDay);
            ChangeOnDayPercentage.Update(update.ChangeOnDayPercentage);
            State.Update(update.State);
            // This runs last so the notifications go out after every value has been applied.
            CustomUpdate(update);
        }

        #endregion

        #region Properties

        private Int64 _id;

        public Int64 Id
        {
            get { return _id; }
            set
            {
                if (value == _id) return;
                _id = value;
                RaisePropertyChanged(() => Id);
                InvokeIdChanged();
            }
        }

        public event EventHandler IdChanged;

        private void InvokeIdChanged()
        {
            // Copy first so that a handler removed between the check and the call cannot leave a
            // null to invoke.
            var handler = IdChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private DirectionalValueViewModel _bid;

        public DirectionalValueViewModel Bid
        {
            get { return _bid; }
            set
            {
                // Assigning an instance equal to the current one raises no notification or event.
                if (Equals(value, _bid)) return;
                _bid = value;
                RaisePropertyChanged(() => Bid);
                InvokeBidChanged();
            }
        }

        public event EventHandler BidChanged;

        private void InvokeBidChanged()
        {
            var handler = BidChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private DirectionalValueViewModel _ask;

        public DirectionalValueViewModel Ask
        {
            get { return _ask; }
            set
            {
                if (Equals(value, _ask)) return;
                _ask = value;
                RaisePropertyChanged(() => Ask);
                InvokeAskChanged();
            }
        }

        public event EventHandler AskChanged;

        private void InvokeAskChanged()
        {
            var handler = AskChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private DirectionalValueViewModel _changeOnDay;

        public DirectionalValueViewModel ChangeOnDay
        {
            get { return _changeOnDay; }
            set
            {
                if (Equals(value, _changeOnDay)) return;
                _changeOnDay = value;
                RaisePropertyChanged(() => ChangeOnDay);
                InvokeChangeOnDayChanged();
            }
        }

        public event EventHandler ChangeOnDayChanged;

        private void InvokeChangeOnDayChanged()
        {
            var handler = ChangeOnDayChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private DirectionalValueViewModel _changeOnDayPercentage;

        public DirectionalValueViewModel ChangeOnDayPercentage
        {
            get { return _changeOnDayPercentage; }
            set
            {
                if (Equals(value, _changeOnDayPercentage)) return;
                _changeOnDayPercentage = value;
                RaisePropertyChanged(() => ChangeOnDayPercentage);
                InvokeChangeOnDayPercentageChanged();
            }
        }

        public event EventHandler ChangeOnDayPercentageChanged;

        private void InvokeChangeOnDayPercentageChanged()
        {
            var handler = ChangeOnDayPercentageChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private MarketPriceStateViewModel _state;

        public MarketPriceStateViewModel State
        {
            get { return _state; }
            set
            {
                if (Equals(value, _state)) return;
                _state = value;
                RaisePropertyChanged(() => State);
                InvokeStateChanged();
            }
        }

        public event EventHandler StateChanged;

        private void InvokeStateChanged()
        {
            var handler = StateChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        public MarketPriceSummaryDto ToDto()
        {
            // Every child is dereferenced here, so all of them must be non-null. The constructor
            // sets them, but a setter can later assign null.
            var dto = new MarketPriceSummaryDto(Id, Bid.ToDto(), Ask.ToDto(), ChangeOnDay.ToDto(),
                ChangeOnDayPercentage.ToDto(), State.ToDto());
            return dto;
        }

        public bool Equals(MarketPriceSummaryViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Id == other.Id && Bid == other.Bid && Ask == other.Ask && ChangeOnDay == other.ChangeOnDay &&
                   ChangeOnDayPercentage == other.ChangeOnDayPercentage && Equals(State, other.State);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact type keeps a subclass from equalling a base instance, so
            // equality stays symmetric.
            if (obj.GetType() != GetType()) return false;
            return Equals((MarketPriceSummaryViewModel)obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply wrap on overflow instead of throwing in a checked build.
            // Each step folds one more field into the result. For example, Id 1 with a null Bid
            // gives 1*397 ^ 0 = 397.
            unchecked
            {
                var result = Id.GetHashCode();
                result = (result*397) ^ (Bid != null ? Bid.GetHashCode() : 0);
                result = (result*397) ^ (Ask != null ? Ask.GetHashCode() : 0);
                result = (result*397) ^ (ChangeOnDay != null ? ChangeOnDay.GetHashCode() : 0);
                result = (result*397) ^ (ChangeOnDayPercentage != null ? ChangeOnDayPercentage.GetHashCode() : 0);
                result = (result*397) ^ (State != null ? State.GetHashCode() : 0);
                return result;
            }
        }
    }
}
