using System;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    /// <summary>
    /// A screen-side mirror of one PositionDto. Each property raises both a bound-view property
    /// change and its own named event, and only when the value actually differs.
    /// </summary>
    public class PositionViewModel : ViewModel, IUpdatableViewModel<PositionDto>, IEquatable<PositionViewModel>
    {
        private PositionIdentifierDto _identifier;

        /// <summary>
        /// Properties are assigned one at a time, and each one raises its own notifications. A
        /// handler can therefore see a half-applied update, such as a new Identifier with the old
        /// market fields. A null update throws before anything changes. CurrentPrice must already
        /// be set, because it is updated in place.
        /// </summary>
        public virtual void Update(PositionDto update)
        {
            Identifier = update.Identifier;
            ClientAccountId = update.ClientAccountId;
            TradingAccountId = update.TradingAccountId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            Quantity = update.Quantity;
            // The existing price object is refreshed rather than replaced. The CurrentPrice setter
            // is bypassed, so neither CurrentPriceChanged nor a CurrentPrice property change is
            // raised from here.
            CurrentPrice.Update(update.CurrentPrice);
            OpenPnL = update.OpenPnL;
            CurrencyId = update.CurrencyId;
            MarginRequirement = update.MarginRequirement;
            Status = update.Status;
        }

        public PositionIdentifierDto Identifier
        {
            get { return _identifier; }
            set
            {
                // The static object.Equals accepts nulls on either side. Setting an equal value
                // raises no events.
                if (!Equals(value, _identifier))
                {
                    _identifier = value;
                    RaisePropertyChanged(() => Identifier);
                    InvokeIdentifierChanged();
                }
            }
        }

        public event EventHandler IdentifierChanged;

        private void InvokeIdentifierChanged()
        {
            // The handler is copied first, so another thread unsubscribing between the null check
            // and the call cannot cause a null invocation.
            var propertyChangedHandler = IdentifierChanged;
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, EventArgs.Empty);
        }
        private int _clientAccountId;

        public int ClientAccountId
        {
            get { return _clientAccountId; }
            set
            {
                if (value != _clientAccountId)
                {
                    _clientAccountId = value;
                    RaisePropertyChanged(() => ClientAccountId);
                    InvokeClientAccountIdChanged();
                }
            }
        }

        public event EventHandler ClientAccountIdChanged;

        private void InvokeClientAccountIdChanged()
        {
            var propertyChangedHandler = ClientAccountIdChanged;
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, EventArgs.Empty);
        }
        private int _tradingAccountId;

        public int TradingAccountId
        {
            get { return _tradingAccountId; }
            set
            {
                if (value != _tradingAccountId)
                {
                    _tradingAccountId = value;
                    RaisePropertyChanged(() => TradingAccountId);
                    InvokeTradingAccountIdChanged();
                }
            }
        }

        public event EventHandler TradingAccountIdChanged;

        private void InvokeTradingAccountIdChanged()
        {
            var propertyChangedHandler = TradingAccountIdChanged;
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, EventArgs.Empty);
        }
        private int _marketId;

        public int MarketId
        {
            get { return _marketId; }
            set
            {
                if (value != _marketId)
                {
                    _marketId = value;
                    RaisePropertyChanged(() => MarketId);
                    InvokeMarketIdChanged();
                }
            }
        }

        public event EventHandler MarketIdChanged;

        private void InvokeMarketIdChanged()
        {
            var propertyChangedHandler = MarketIdChanged;
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, EventArgs.Empty);
        }
        private string _marketName;

        public string MarketName
        {
            get { return _marketName; }
            set
            {
                // String != compares text, not references, so an equal name from a new update
                // raises nothing.
                if (value != _marketName)
                {
                    _marketName = value;
                    RaisePropertyChanged(() => MarketName);
                    InvokeMarketNameChanged();
                }
            }
        }

        public event EventHandler MarketNameChanged;

        private void InvokeMarketNameChanged()
        {
            var propertyChangedHandler = MarketNameChanged;
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, EventArgs.Empty);
        }
        private decimal _quantity;

        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                if (value != _quantity)
                {
                    _quantity = value;
                    RaisePropertyChanged(() => Quantity);
                    InvokeQuantityChanged();
                }
            }
        }

        public event EventHandler QuantityChanged;

        private void InvokeQuantityChanged()
        {
            var propertyChangedHandler = QuantityChanged;
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, EventArgs.Empty);
        }
        private DirectionalValueViewModel _currentPrice;

        public DirectionalValueViewModel CurrentPrice
        {
            get { return _currentPrice; }
            set
            {
                if (!Equals(value, _currentPrice))
                {
                    _currentPrice = value;
                    RaisePropertyChanged(() => CurrentPrice);
                    InvokeCurrentPriceChanged();
                }
            }
        }

        public event EventHandler CurrentPriceChanged;

        private void InvokeCurrentPriceChanged()
        {
            var propertyChangedHandler = CurrentPriceChanged;
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, EventArgs.Empty);
        }
        private decimal _openPnL;

        public decimal OpenPnL
        {
            get { return _openPnL; }
            set
            {
                if (value != _openPnL)
                {
                    _openPnL = value;
                    RaisePropertyChanged(() => OpenPnL);
                    InvokeOpenPnLChanged();
                }
            }
        }

        public event EventHandler OpenPnLChanged;

        private void InvokeOpenPnLChanged()
        {
            var propertyChangedHandler = OpenPnLChanged;
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, EventArgs.Empty);
        }
        private int _currencyId;

        public int CurrencyId
        {
            get { return _currencyId; }
            set
            {
                if (value != _currencyId)
                {
                    _currencyId = value;
                    RaisePropertyChanged(() => CurrencyId);
                    InvokeCurrencyIdChanged();
                }
            }
        }

        public event EventHandler CurrencyIdChanged;

        private void InvokeCurrencyIdChanged()
        {
            var propertyChangedHandler = CurrencyIdChanged;
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, EventArgs.Empty);
        }
        private decimal _marginRequirement;

        public decimal MarginRequirement
        {
            get { return _marginRequirement; }
            set
            {
                if (value != _marginRequirement)
                {
                    _marginRequirement = value;
                    RaisePropertyChanged(() => MarginRequirement);
                    InvokeMarginRequirementChanged();
                }
            }
        }

        public event EventHandler MarginRequirementChanged;

        private void InvokeMarginRequirementChanged()
        {
            var propertyChangedHandler = MarginRequirementChanged;
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, EventArgs.Empty);
        }
        private PositionStatus _status;

        public PositionStatus Status
        {
            get { return _status; }
            set
            {
                if (value != _status)
                {
                    _status = value;
                    RaisePropertyChanged(() => Status);
                    InvokeStatusChanged();
                }
            }
        }

        public event EventHandler StatusChanged;

        private void InvokeStatusChanged()
        {
            var propertyChangedHandler = StatusChanged;
            if (propertyChangedHandler != null)
                propertyChangedHandler(this, EventArgs.Empty);
        }

        public PositionDto ToDto()
        {
            // CurrentPrice must be non-null here. Identifier is passed by reference, not rebuilt.
            var valueDto = new PositionDto(Identifier, ClientAccountId, TradingAccountId, MarketId, MarketName, Quantity, CurrentPrice.ToDto(), OpenPnL, CurrencyId, MarginRequirement, Status);
            return valueDto;
        }

        public bool Equals(PositionViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Every field takes part, including prices and profit and loss. Two snapshots of the
            // same position at different prices are therefore not equal.
            return Equals(Identifier, other.Identifier) && ClientAccountId == other.ClientAccountId && TradingAccountId == other.TradingAccountId && MarketId == other.MarketId && string.Equals(MarketName, other.MarketName) && Quantity == other.Quantity && CurrentPrice == other.CurrentPrice && OpenPnL == other.OpenPnL && CurrencyId == other.CurrencyId && MarginRequirement == other.MarginRequirement && Status == other.Status;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a subclass instance never equals a base
            // instance. This keeps a.Equals(b) and b.Equals(a) in agreement.
            if (obj.GetType() != GetType()) return false;
            return Equals((PositionViewModel)obj);
        }

        /// <summary>
        /// Every field that Equals compares is mixed in, and all of them can change. After Update,
        /// the hash can differ, so an instance used as a dictionary key or set member will no
        /// longer be found under its old hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // With a null Identifier, ClientAccountId 5 and TradingAccountId 2, the steps give
                // 0, then (0*397)^5 = 5, then (5*397)^2 = 1985^2 = 1987. Overflow wraps silently
                // inside unchecked.
                int result = (Identifier != null ? Identifier.GetHashCode() : 0);
                result = (result * 397) ^ ClientAccountId;
                result = (result * 397) ^ TradingAccountId;
                result = (result * 397) ^ MarketId;
                result = (result * 397) ^ (MarketName != null ? MarketName.GetHashCode() : 0);
                result = (result * 397) ^ Quantity.GetHashCode();
                result = (result * 397) ^ (CurrentPrice != null ? CurrentPrice.GetHashCode() : 0);
                result = (result * 397) ^ OpenPnL.GetHashCode();
                result = (result * 397) ^ CurrencyId;
                result = (result * 397) ^ MarginRequirement.GetHashCode();
                // This uses the enum's underlying integer value.
                result = (result * 397) ^ (int)Status;
                return result;
            }
        }
    }
}
