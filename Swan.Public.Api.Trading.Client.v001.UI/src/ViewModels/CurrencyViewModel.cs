/*
 * Holds a currency's id, ISO code and symbol as a bindable view model. Values are copied in from a
 * CurrencyDto through Update and back out through ToDto. A setter does nothing when the value is
 * unchanged; otherwise it stores the value, raises a property-changed notification, then fires
 * that property's own event. Equality and hashing use all three values.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class CurrencyViewModel : ViewModel, IUpdatableViewModel<CurrencyDto>, IEquatable<CurrencyViewModel>
    {
        private int _id;
        private string _isoCode;
        private string _symbol;

        /// <summary>
        /// Assigns through the setters, so only changed values notify, in the order Id, IsoCode,
        /// Symbol; a null update throws NullReferenceException.
        /// </summary>
        public virtual void Update(CurrencyDto update)
        {
            Id = update.Id;
            IsoCode = update.IsoCode;
            Symbol = update.Symbol;
        }

        public int Id
        {
            get { return _id; }
            set
            {
                // Setting the current value again raises neither notification; for strings, ==
                // compares text, so an equal string counts as unchanged.
                if (value == _id) return;
                _id = value;
                // PropertyChanged subscribers run before IdChanged subscribers; both see the new
                // value.
                RaisePropertyChanged(() => Id);
                InvokeIdChanged();
            }
        }

        public event EventHandler IdChanged;

        private void InvokeIdChanged()
        {
            // Copying the delegate first means a handler removed after the null check cannot leave
            // a null to invoke.
            EventHandler handler = IdChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public string IsoCode
        {
            get { return _isoCode; }
            set
            {
                if (value == _isoCode) return;
                _isoCode = value;
                RaisePropertyChanged(() => IsoCode);
                InvokeIsoCodeChanged();
            }
        }

        public event EventHandler IsoCodeChanged;

        private void InvokeIsoCodeChanged()
        {
            EventHandler handler = IsoCodeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public string Symbol
        {
            get { return _symbol; }
            set
            {
                if (value == _symbol) return;
                _symbol = value;
                RaisePropertyChanged(() => Symbol);
                InvokeSymbolChanged();
            }
        }

        public event EventHandler SymbolChanged;

        private void InvokeSymbolChanged()
        {
            EventHandler handler = SymbolChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public CurrencyDto ToDto()
        {
            var dto = new CurrencyDto(Id, IsoCode, Symbol);

            return dto;
        }

        #region Equality Members

        public bool Equals(CurrencyViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Id == other.Id && string.Equals(IsoCode, other.IsoCode) && string.Equals(Symbol, other.Symbol);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check makes a derived-class instance unequal to a base instance with
            // the same values.
            if (obj.GetType() != GetType()) return false;
            return Equals((CurrencyViewModel) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from Id, then for each string multiplies by 397 and XORs in its hash,
                // with null counting as 0. For example, Id 1 with both strings null gives
                // (1*397)*397 = 157609. The unchecked block lets the products wrap on overflow.
                // Because the properties are settable, changing any of them changes the hash.
                int hashCode = Id;
                hashCode = (hashCode*397) ^ (IsoCode != null ? IsoCode.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Symbol != null ? Symbol.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion
    }
}
