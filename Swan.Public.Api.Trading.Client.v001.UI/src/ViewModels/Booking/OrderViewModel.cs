using System;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    /// <summary>
    /// Bindable view of one order. Each property raises PropertyChanged and a matching per-property
    /// event, and only on a real change. Equality and hashing are by value over all order fields.
    /// </summary>
    public class OrderViewModel : TextServiceViewModel, IUpdatableViewModel<OrderDto>, IEquatable<OrderViewModel>
    {
        /// <summary>
        /// Fields start at their type defaults. During construction, Update raises a change only
        /// for values that differ from these defaults; for example, an AccountId of 0 raises
        /// nothing.
        /// </summary>
        private InstructionIdentifierDto _instructionIdentifier;
        private int _accountId;
        private int _tradingAccountId;
        private int _marketId;
        private string _marketName;
        private OrderType _orderType;
        private decimal? _quantity;
        private decimal _triggerPrice;
        private OrderStatus _status;
        private InstructionIdentifierDto _linkedTradeInstructionIdentifier;
        private int _currencyId;
        private decimal _level;
        private decimal? _contingentStopDistance;
        private decimal? _contingentLimitDistance;
        private decimal? _trailingStep;
        private DateTime? _triggeringTime;
        private bool _isGuaranteed;
        private bool _contingentIsGuaranteedStop;
        private string _reference;
        private DateTime? _expiryDateTime;

        public CashAmountViewModel Stake { get; private set; }

        /// <summary>
        /// order must be non-null, because its Quantity is read before Update runs. No outside code
        /// can subscribe before the constructor returns, so change events raised during
        /// construction reach no outside handlers.
        /// </summary>
        public OrderViewModel(OrderDto order, CurrencyDto currency, ITextService textService) : base(textService)
        {
            Setup(order, currency);
        }

        private void Setup(OrderDto order, CurrencyDto currency)
        {
            // Stake is built once from the initial quantity and currency, before Update runs. The
            // Update below does not replace or refresh it.
            Stake = new CashAmountViewModel(TextService, currency, order.Quantity);
            Update(order);
        }

        /// <summary>
        /// Every field is copied from the update, but each setter raises PropertyChanged and its
        /// own event only when the value differs, so reapplying an identical OrderDto raises
        /// nothing. Events fire in the order of the assignments below. A null update throws
        /// NullReferenceException at the first line. The constructor calls this through Setup, so
        /// an override runs before a derived class's constructor body, while that class's own
        /// fields are still unset.
        /// </summary>
        public virtual void Update(OrderDto update)
        {
            InstructionIdentifier = update.InstructionIdentifier;
            AccountId = update.AccountId;
            TradingAccountId = update.TradingAccountId;
            MarketId = update.MarketId;
            MarketName = update.MarketName;
            OrderType = update.OrderType;
            Quantity = update.Quantity;
            TriggerPrice = update.TriggerPrice;
            Status = update.Status;
            LinkedTradeInstructionIdentifier = update.LinkedTradeInstructionIdentifier;
            CurrencyId = update.CurrencyId;
            Level = update.Level;
            ContingentStopDistance = update.ContingentStopDistance;
            ContingentLimitDistance = update.ContingentLimitDistance;
            TrailingStep = update.TrailingStep;
            TriggeringTime = update.TriggeringTime;
            IsGuaranteed = update.IsGuaranteed;
            ContingentIsGuaranteedStop = update.ContingentIsGuaranteedStop;
            Reference = update.Reference;
            ExpiryDateTime = update.ExpiryDateTime;
        }

        public InstructionIdentifierDto InstructionIdentifier
        {
            get { return _instructionIdentifier; }
            set
            {
                // Object.Equals treats two nulls as equal and otherwise defers to the value's own
                // Equals. Whether a new identifier object with the same content counts as a change
                // therefore depends on InstructionIdentifierDto. The linked identifier setter
                // works the same way.
                if (!Equals(value, _instructionIdentifier))
                {
                    _instructionIdentifier = value;
                    // The field is stored first, then PropertyChanged is raised, then the
                    // dedicated event. Handlers reading the property therefore see the new value.
                    RaisePropertyChanged(() => InstructionIdentifier);
                    InvokeInstructionIdentifierChanged();
                }
            }
        }

        /// <summary>
        /// Raised after PropertyChanged, with this order as sender and empty event arguments.
        /// </summary>
        public event EventHandler InstructionIdentifierChanged;

        private void InvokeInstructionIdentifierChanged()
        {
            // The handler is copied to a local first. A subscriber removed between the null check
            // and the call then cannot cause a NullReferenceException.
            EventHandler handler = InstructionIdentifierChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public int AccountId
        {
            get { return _accountId; }
            set
            {
                if (value != _accountId)
                {
                    _accountId = value;
                    RaisePropertyChanged(() => AccountId);
                    InvokeAccountIdChanged();
                }
            }
        }

        public event EventHandler AccountIdChanged;

        private void InvokeAccountIdChanged()
        {
            EventHandler handler = AccountIdChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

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
            EventHandler handler = TradingAccountIdChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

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
            EventHandler handler = MarketIdChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public string MarketName
        {
            get { return _marketName; }
            set
            {
                // string != compares content ordinally, so a different string object with the same
                // characters is not a change. null and an empty string count as different.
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
            EventHandler handler = MarketNameChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public OrderType OrderType
        {
            get { return _orderType; }
            set
            {
                if (value != _orderType)
                {
                    _orderType = value;
                    RaisePropertyChanged(() => OrderType);
                    InvokeOrderTypeChanged();
                }
            }
        }

        public event EventHandler OrderTypeChanged;

        private void InvokeOrderTypeChanged()
        {
            EventHandler handler = OrderTypeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public decimal? Quantity
        {
            get { return _quantity; }
            set
            {
                // Lifted comparison: null to null is no change, while null to 0 is a change and
                // raises both notifications.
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
            EventHandler handler = QuantityChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public decimal TriggerPrice
        {
            get { return _triggerPrice; }
            set
            {
                if (value != _triggerPrice)
                {
                    _triggerPrice = value;
                    RaisePropertyChanged(() => TriggerPrice);
                    InvokeTriggerPriceChanged();
                }
            }
        }

        public event EventHandler TriggerPriceChanged;

        private void InvokeTriggerPriceChanged()
        {
            EventHandler handler = TriggerPriceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public OrderStatus Status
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
            EventHandler handler = StatusChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public InstructionIdentifierDto LinkedTradeInstructionIdentifier
        {
            get { return _linkedTradeInstructionIdentifier; }
            set
            {
                if (!Equals(value, _linkedTradeInstructionIdentifier))
                {
                    _linkedTradeInstructionIdentifier = value;
                    RaisePropertyChanged(() => LinkedTradeInstructionIdentifier);
                    InvokeLinkedTradeInstructionIdentifierChanged();
                }
            }
        }

        public event EventHandler LinkedTradeInstructionIdentifierChanged;

        private void InvokeLinkedTradeInstructionIdentifierChanged()
        {
            EventHandler handler = LinkedTradeInstructionIdentifierChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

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
            EventHandler handler = CurrencyIdChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public decimal Level
        {
            get { return _level; }
            set
            {
                // decimal == ignores scale, so setting 1.00 after 1.0 raises nothing and the
                // stored value keeps the scale of 1.0. The other decimal properties behave the
                // same way.
                if (value != _level)
                {
                    _level = value;
                    RaisePropertyChanged(() => Level);
                    InvokeLevelChanged();
                }
            }
        }

        public event EventHandler LevelChanged;

        private void InvokeLevelChanged()
        {
            EventHandler handler = LevelChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public decimal? ContingentStopDistance
        {
            get { return _contingentStopDistance; }
            set
            {
                if (value != _contingentStopDistance)
                {
                    _contingentStopDistance = value;
                    RaisePropertyChanged(() => ContingentStopDistance);
                    InvokeContingentStopDistanceChanged();
                }
            }
        }

        public event EventHandler ContingentStopDistanceChanged;

        private void InvokeContingentStopDistanceChanged()
        {
            EventHandler handler = ContingentStopDistanceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public decimal? ContingentLimitDistance
        {
            get { return _contingentLimitDistance; }
            set
            {
                if (value != _contingentLimitDistance)
                {
                    _contingentLimitDistance = value;
                    RaisePropertyChanged(() => ContingentLimitDistance);
                    InvokeContingentLimitDistanceChanged();
                }
            }
        }

        public event EventHandler ContingentLimitDistanceChanged;

        private void InvokeContingentLimitDistanceChanged()
        {
            EventHandler handler = ContingentLimitDistanceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public decimal? TrailingStep
        {
            get { return _trailingStep; }
            set
            {
                if (value != _trailingStep)
                {
                    _trailingStep = value;
                    RaisePropertyChanged(() => TrailingStep);
                    InvokeTrailingStepChanged();
                }
            }
        }

        public event EventHandler TrailingStepChanged;

        private void InvokeTrailingStepChanged()
        {
            EventHandler handler = TrailingStepChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public DateTime? TriggeringTime
        {
            get { return _triggeringTime; }
            set
            {
                // DateTime comparison looks at ticks only and ignores Kind. The same clock reading
                // with a different Kind is not taken as a change, and the old Kind stays stored.
                // Two nulls compare equal, and null against any value differs.
                if (value != _triggeringTime)
                {
                    _triggeringTime = value;
                    RaisePropertyChanged(() => TriggeringTime);
                    InvokeTriggeringTimeChanged();
                }
            }
        }

        public event EventHandler TriggeringTimeChanged;

        private void InvokeTriggeringTimeChanged()
        {
            EventHandler handler = TriggeringTimeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public bool IsGuaranteed
        {
            get { return _isGuaranteed; }
            set
            {
                if (value != _isGuaranteed)
                {
                    _isGuaranteed = value;
                    RaisePropertyChanged(() => IsGuaranteed);
                    InvokeIsGuaranteedChanged();
                }
            }
        }

        public event EventHandler IsGuaranteedChanged;

        private void InvokeIsGuaranteedChanged()
        {
            EventHandler handler = IsGuaranteedChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public bool ContingentIsGuaranteedStop
        {
            get { return _contingentIsGuaranteedStop; }
            set
            {
                if (value != _contingentIsGuaranteedStop)
                {
                    _contingentIsGuaranteedStop = value;
                    RaisePropertyChanged(() => ContingentIsGuaranteedStop);
                    InvokeContingentIsGuaranteedStopChanged();
                }
            }
        }

        public event EventHandler ContingentIsGuaranteedStopChanged;

        private void InvokeContingentIsGuaranteedStopChanged()
        {
            EventHandler handler = ContingentIsGuaranteedStopChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public string Reference
        {
            get { return _reference; }
            set
            {
                if (value != _reference)
                {
                    _reference = value;
                    RaisePropertyChanged(() => Reference);
                    InvokeReferenceChanged();
                }
            }
        }

        public event EventHandler ReferenceChanged;

        private void InvokeReferenceChanged()
        {
            EventHandler handler = ReferenceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public DateTime? ExpiryDateTime
        {
            get { return _expiryDateTime; }
            set
            {
                if (value != _expiryDateTime)
                {
                    _expiryDateTime = value;
                    RaisePropertyChanged(() => ExpiryDateTime);
                    InvokeExpiryDateTimeChanged();
                }
            }
        }

        public event EventHandler ExpiryDateTimeChanged;

        private void InvokeExpiryDateTimeChanged()
        {
            EventHandler handler = ExpiryDateTimeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public OrderDto ToDto()
        {
            // Quantity.Value throws InvalidOperationException when Quantity is null, so this needs
            // an order whose quantity is set. Stake is not part of the result.
            var result = new OrderDto(InstructionIdentifier, AccountId, TradingAccountId, MarketId, MarketName, OrderType, Quantity.Value, TriggerPrice, Status, LinkedTradeInstructionIdentifier, CurrencyId, Level, ContingentStopDistance, ContingentLimitDistance, TrailingStep, TriggeringTime, IsGuaranteed, ContingentIsGuaranteedStop, Reference, ExpiryDateTime);
            return result;
        }

            public bool Equals(OrderViewModel other)
            {
                if (ReferenceEquals(null, other))
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                // Value equality over the same twenty properties that GetHashCode reads. Stake and
                // event subscribers are ignored. Strings compare ordinally and case-sensitively,
                // two nulls count as equal, and decimals compare by value, so 1.0 equals 1.00.
                return Equals(InstructionIdentifier, other.InstructionIdentifier) && AccountId == other.AccountId && TradingAccountId == other.TradingAccountId && MarketId == other.MarketId && string.Equals(MarketName, other.MarketName) && OrderType == other.OrderType && Quantity == other.Quantity && TriggerPrice == other.TriggerPrice && Status == other.Status && Equals(LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier) && CurrencyId == other.CurrencyId && Level == other.Level && ContingentStopDistance == other.ContingentStopDistance && ContingentLimitDistance == other.ContingentLimitDistance && TrailingStep == other.TrailingStep && TriggeringTime.Equals(other.TriggeringTime) && IsGuaranteed == other.IsGuaranteed && ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop && string.Equals(Reference, other.Reference) && ExpiryDateTime.Equals(other.ExpiryDateTime);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj))
                {
                    return false;
                }

                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                // Exact type check: a derived instance never equals a plain OrderViewModel holding
                // the same values, which keeps Equals symmetric.
                if (obj.GetType() != GetType())
                {
                    return false;
                }

                return Equals((OrderViewModel)obj);
            }

            /// <summary>
            /// The hash reads every mutable property, so it changes whenever Update alters any of
            /// them. An instance must not change while it is a dictionary key or a hash set member,
            /// or it can no longer be found there.
            /// </summary>
            public override int GetHashCode()
            {
                // unchecked lets the multiply wrap on overflow instead of throwing in a checked
                // build. Worked example: with InstructionIdentifier null, AccountId 5 and
                // TradingAccountId 7, the hash goes 0, then 0*397^5 = 5, then 5*397^7 = 1985^7 =
                // 1990.
                unchecked
                {
                    var hashCode = (InstructionIdentifier != null ? InstructionIdentifier.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ AccountId;
                    hashCode = (hashCode * 397) ^ TradingAccountId;
                    hashCode = (hashCode * 397) ^ MarketId;
                    hashCode = (hashCode * 397) ^ (MarketName != null ? MarketName.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ (int)OrderType;
                    // An empty nullable hashes as 0, which fits Equals treating two nulls as
                    // equal.
                    hashCode = (hashCode * 397) ^ Quantity.GetHashCode();
                    hashCode = (hashCode * 397) ^ TriggerPrice.GetHashCode();
                    hashCode = (hashCode * 397) ^ (int)Status;
                    hashCode = (hashCode * 397) ^ (LinkedTradeInstructionIdentifier != null ? LinkedTradeInstructionIdentifier.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ CurrencyId;
                    hashCode = (hashCode * 397) ^ Level.GetHashCode();
                    hashCode = (hashCode * 397) ^ ContingentStopDistance.GetHashCode();
                    hashCode = (hashCode * 397) ^ ContingentLimitDistance.GetHashCode();
                    hashCode = (hashCode * 397) ^ TrailingStep.GetHashCode();
                    hashCode = (hashCode * 397) ^ TriggeringTime.GetHashCode();
                    hashCode = (hashCode * 397) ^ IsGuaranteed.GetHashCode();
                    hashCode = (hashCode * 397) ^ ContingentIsGuaranteedStop.GetHashCode();
                    hashCode = (hashCode * 397) ^ (Reference != null ? Reference.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ ExpiryDateTime.GetHashCode();
                    return hashCode;
                }
            }
    }
}
