using System;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    /// <summary>
    /// Screen-side copy of a pending order. Each field raises a property-changed notice and its own
    /// event, but only when the value really differs. Two instances are equal when all their order
    /// fields match, whatever object they are.
    /// </summary>
    public class OpenedOrderViewModel : TextServiceViewModel, IOrderResponseViewModel, IUpdatableViewModel<OpenedOrderDto>, IEquatable<OpenedOrderViewModel>
    {
        /// <summary>
        /// Set once in the constructor and used for every QuantityCash. A later change to
        /// CurrencyId from the server does not change which currency the cash amount uses.
        /// </summary>
        private readonly CurrencyDto currency;

        private InstructionIdentifierDto _instructionIdentifier;
        private OrderType _orderType;
        private decimal _quantity;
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
        private decimal _distance;

        public CashAmountViewModel QuantityCash { get; private set; }

        /// <summary>
        /// A null dto throws a NullReferenceException inside Update.
        /// </summary>
        public OpenedOrderViewModel(ITextService textService, OpenedOrderDto dto, CurrencyDto currency) : base(textService)
        {
            // Must be assigned before Update runs, because CustomUpdate reads it to build
            // QuantityCash.
            this.currency = currency;

            // Update is virtual, so an override runs here, before the derived class's own
            // constructor body.
            Update(dto);
        }

        /// <summary>
        /// Runs on every Update, so QuantityCash is a new object each time, even when Quantity did
        /// not change.
        /// </summary>
        private void CustomUpdate(OpenedOrderDto update)
        {
            QuantityCash = new CashAmountViewModel(TextService, currency, update.Quantity);
            RaisePropertyChanged(() => QuantityCash);
        }


        /// <summary>
        /// Each setter raises its notices only on a real change, so an update with identical values
        /// raises only QuantityCash. The events fire in the order of these assignments.
        /// </summary>
        public virtual void Update(OpenedOrderDto update)
        {
            InstructionIdentifier = update.InstructionIdentifier;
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
            Distance = update.Distance;
            // Kept last, so QuantityChanged handlers still see the old QuantityCash when they run.
            CustomUpdate(update);
        }

        public InstructionIdentifierDto InstructionIdentifier
        {
            get { return _instructionIdentifier; }
            set
            {
                // The static Equals treats two nulls as equal and otherwise uses the DTO's own
                // Equals.
                if (!Equals(value, _instructionIdentifier))
                {
                    _instructionIdentifier = value;
                    RaisePropertyChanged(() => InstructionIdentifier);
                    InvokeInstructionIdentifierChanged();
                }
            }
        }

        public event EventHandler InstructionIdentifierChanged;

        private void InvokeInstructionIdentifierChanged()
        {
            // Copied to a local so a handler removed between the null check and the call cannot
            // cause a NullReferenceException.
            var handler = InstructionIdentifierChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
            var handler = OrderTypeChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                // Decimal equality ignores scale: 1.0m == 1.00m, so setting 1.00 over 1.0 raises
                // nothing and keeps the old scale.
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
            var handler = QuantityChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
            var handler = TriggerPriceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
            var handler = StatusChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
            var handler = LinkedTradeInstructionIdentifierChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
            var handler = CurrencyIdChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public decimal Level
        {
            get { return _level; }
            set
            {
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
            var handler = LevelChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public decimal? ContingentStopDistance
        {
            get { return _contingentStopDistance; }
            set
            {
                // Lifted comparison: null equals null, but null and 0 differ, so clearing a value
                // to null raises a change.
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
            var handler = ContingentStopDistanceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
            var handler = ContingentLimitDistanceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
            var handler = TrailingStepChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public DateTime? TriggeringTime
        {
            get { return _triggeringTime; }
            set
            {
                // DateTime comparison uses ticks only and ignores Kind, so a UTC and a local value
                // with the same ticks count as unchanged.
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
            var handler = TriggeringTimeChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
            var handler = IsGuaranteedChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
            var handler = ContingentIsGuaranteedStopChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public string Reference
        {
            get { return _reference; }
            set
            {
                // String == compares by ordinal value, not by reference. A null and an empty
                // string count as different.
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
            var handler = ReferenceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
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
            var handler = ExpiryDateTimeChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public decimal Distance
        {
            get { return _distance; }
            set
            {
                if (value != _distance)
                {
                    _distance = value;
                    RaisePropertyChanged(() => Distance);
                    InvokeDistanceChanged();
                }
            }
        }

        public event EventHandler DistanceChanged;

        private void InvokeDistanceChanged()
        {
            var handler = DistanceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Arguments must follow the constructor's parameter order. Many share the decimal type, so
        /// a swap still compiles. QuantityCash is not carried over, since it is derived from
        /// Quantity.
        /// </summary>
        public OpenedOrderDto ToDto()
        {
            return new OpenedOrderDto(InstructionIdentifier, OrderType, Quantity, TriggerPrice, Status, LinkedTradeInstructionIdentifier, CurrencyId, Level, ContingentStopDistance, ContingentLimitDistance, TrailingStep, TriggeringTime, IsGuaranteed, ContingentIsGuaranteedStop, Reference, ExpiryDateTime, Distance);
        }

        /// <summary>
        /// Must compare exactly the fields hashed in GetHashCode, so equal instances get equal
        /// hashes. QuantityCash is left out because it follows from Quantity and the fixed
        /// currency.
        /// </summary>
        public bool Equals(OpenedOrderViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(InstructionIdentifier, other.InstructionIdentifier)
                && OrderType == other.OrderType
                && Quantity == other.Quantity
                && TriggerPrice == other.TriggerPrice
                && Status == other.Status
                && Equals(LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier)
                && CurrencyId == other.CurrencyId
                && Level == other.Level
                && ContingentStopDistance == other.ContingentStopDistance
                && ContingentLimitDistance == other.ContingentLimitDistance
                && TrailingStep == other.TrailingStep
                && TriggeringTime.Equals(other.TriggeringTime)
                && IsGuaranteed == other.IsGuaranteed
                && ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop
                && string.Equals(Reference, other.Reference)
                && ExpiryDateTime.Equals(other.ExpiryDateTime)
                && Distance == other.Distance;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match keeps equality symmetric, so a derived instance never equals a
            // base one.
            if (obj.GetType() != GetType()) return false;
            return Equals((OpenedOrderViewModel)obj);
        }

        /// <summary>
        /// Built from mutable fields, so the hash changes after any Update that changes a field. An
        /// instance used as a dictionary key or set member is not found again after such a change.
        /// </summary>
        public override int GetHashCode()
        {
            // Overflow wraps here instead of throwing an OverflowException.
            unchecked
            {
                int hashCode = InstructionIdentifier != null ? InstructionIdentifier.GetHashCode() : 0;
                // Each step multiplies by 397 and XORs in the next field. For example, with
                // hashCode 5 and OrderType 2: 5 * 397 = 1985, and 1985 ^ 2 = 1987.
                hashCode = (hashCode * 397) ^ (int)OrderType;
                hashCode = (hashCode * 397) ^ Quantity.GetHashCode();
                hashCode = (hashCode * 397) ^ TriggerPrice.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)Status;
                hashCode = (hashCode * 397) ^ (LinkedTradeInstructionIdentifier != null ? LinkedTradeInstructionIdentifier.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ CurrencyId;
                hashCode = (hashCode * 397) ^ Level.GetHashCode();
                // A null decimal? hashes to 0, the same as a stored 0. Equals still tells the two
                // apart.
                hashCode = (hashCode * 397) ^ ContingentStopDistance.GetHashCode();
                hashCode = (hashCode * 397) ^ ContingentLimitDistance.GetHashCode();
                hashCode = (hashCode * 397) ^ TrailingStep.GetHashCode();
                hashCode = (hashCode * 397) ^ TriggeringTime.GetHashCode();
                hashCode = (hashCode * 397) ^ IsGuaranteed.GetHashCode();
                hashCode = (hashCode * 397) ^ ContingentIsGuaranteedStop.GetHashCode();
                hashCode = (hashCode * 397) ^ (Reference != null ? Reference.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ExpiryDateTime.GetHashCode();
                hashCode = (hashCode * 397) ^ Distance.GetHashCode();
                return hashCode;
            }
        }
    }
}
