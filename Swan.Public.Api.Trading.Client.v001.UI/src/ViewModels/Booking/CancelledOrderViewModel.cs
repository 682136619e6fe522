using Swan.Api.Model;
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Model.v001.Booking;
using System;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    /// <summary>
    /// Observable screen model for one cancelled order. Each public property raises a binding
    /// notification and its own typed event, and only when its value actually changes.
    /// </summary>
    public class CancelledOrderViewModel : ViewModel, IOrderResponseViewModel, IUpdatableViewModel<CancelledOrderDto>, IEquatable<CancelledOrderViewModel>
    {
        public CancelledOrderViewModel(CancelledOrderDto dto)
        {
            // Fills every field from the dto, so no property keeps its type default after
            // construction. A null dto throws here, because Update dereferences it.
            this.Update(dto);
        }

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
        /// <summary>
        /// Refreshes every property from the dto. Only properties whose value differs raise
        /// notifications, so an identical dto produces no events at all.
        /// </summary>
        public virtual void Update(CancelledOrderDto update)
        {
            // Setters run one at a time in this order. Each one raises its events only if its
            // value differs. A handler fired by an early property therefore sees later properties
            // still holding their old values.
            this.InstructionIdentifier = update.InstructionIdentifier;
            this.OrderType = update.OrderType;
            this.Quantity = update.Quantity;
            this.TriggerPrice = update.TriggerPrice;
            this.Status = update.Status;
            this.LinkedTradeInstructionIdentifier = update.LinkedTradeInstructionIdentifier;
            this.CurrencyId = update.CurrencyId;
            this.Level = update.Level;
            this.ContingentStopDistance = update.ContingentStopDistance;
            this.ContingentLimitDistance = update.ContingentLimitDistance;
            this.TrailingStep = update.TrailingStep;
            this.TriggeringTime = update.TriggeringTime;
            this.IsGuaranteed = update.IsGuaranteed;
            this.ContingentIsGuaranteedStop = update.ContingentIsGuaranteedStop;
            this.Reference = update.Reference;
            this.ExpiryDateTime = update.ExpiryDateTime;
            this.Distance = update.Distance;
        }
        public InstructionIdentifierDto InstructionIdentifier
        {
            get
            {
                return this._instructionIdentifier;
            }
            set
            {
                // object.Equals returns true when both are null and false when only one is.
                // Otherwise the dto's own Equals decides whether a new identifier counts as a
                // change.
                if (!object.Equals(value, this._instructionIdentifier))
                {
                    this._instructionIdentifier = value;
                    // The binding notification is raised before the typed event. Bound views are
                    // already refreshed by the time InstructionIdentifierChanged subscribers run.
                    this.RaisePropertyChanged(() => this.InstructionIdentifier);
                    this.InvokeInstructionIdentifierChanged();
                }
            }
        }
        public event EventHandler InstructionIdentifierChanged;

        private void InvokeInstructionIdentifierChanged()
        {
            // The handler is copied to a local first. An unsubscribe on another thread between the
            // null check and the call then cannot leave a null delegate to invoke.
            var handler = this.InstructionIdentifierChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public OrderType OrderType
        {
            get
            {
                return this._orderType;
            }
            set
            {
                if (value != this._orderType)
                {
                    this._orderType = value;
                    this.RaisePropertyChanged(() => this.OrderType);
                    this.InvokeOrderTypeChanged();
                }
            }
        }
        public event EventHandler OrderTypeChanged;

        private void InvokeOrderTypeChanged()
        {
            var handler = this.OrderTypeChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public decimal Quantity
        {
            get
            {
                return this._quantity;
            }
            set
            {
                // Decimal equality ignores scale, so 1.0m and 1.00m are equal. Replacing one with
                // the other raises nothing, and the old scale stays stored and displayed.
                if (value != this._quantity)
                {
                    this._quantity = value;
                    this.RaisePropertyChanged(() => this.Quantity);
                    this.InvokeQuantityChanged();
                }
            }
        }
        public event EventHandler QuantityChanged;

        private void InvokeQuantityChanged()
        {
            var handler = this.QuantityChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public decimal TriggerPrice
        {
            get
            {
                return this._triggerPrice;
            }
            set
            {
                if (value != this._triggerPrice)
                {
                    this._triggerPrice = value;
                    this.RaisePropertyChanged(() => this.TriggerPrice);
                    this.InvokeTriggerPriceChanged();
                }
            }
        }
        public event EventHandler TriggerPriceChanged;

        private void InvokeTriggerPriceChanged()
        {
            var handler = this.TriggerPriceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public OrderStatus Status
        {
            get
            {
                return this._status;
            }
            set
            {
                if (value != this._status)
                {
                    this._status = value;
                    this.RaisePropertyChanged(() => this.Status);
                    this.InvokeStatusChanged();
                }
            }
        }
        public event EventHandler StatusChanged;

        private void InvokeStatusChanged()
        {
            var handler = this.StatusChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public InstructionIdentifierDto LinkedTradeInstructionIdentifier
        {
            get
            {
                return this._linkedTradeInstructionIdentifier;
            }
            set
            {
                if (!object.Equals(value, this._linkedTradeInstructionIdentifier))
                {
                    this._linkedTradeInstructionIdentifier = value;
                    this.RaisePropertyChanged(() => this.LinkedTradeInstructionIdentifier);
                    this.InvokeLinkedTradeInstructionIdentifierChanged();
                }
            }
        }
        public event EventHandler LinkedTradeInstructionIdentifierChanged;

        private void InvokeLinkedTradeInstructionIdentifierChanged()
        {
            var handler = this.LinkedTradeInstructionIdentifierChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public int CurrencyId
        {
            get
            {
                return this._currencyId;
            }
            set
            {
                if (value != this._currencyId)
                {
                    this._currencyId = value;
                    this.RaisePropertyChanged(() => this.CurrencyId);
                    this.InvokeCurrencyIdChanged();
                }
            }
        }
        public event EventHandler CurrencyIdChanged;

        private void InvokeCurrencyIdChanged()
        {
            var handler = this.CurrencyIdChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public decimal Level
        {
            get
            {
                return this._level;
            }
            set
            {
                if (value != this._level)
                {
                    this._level = value;
                    this.RaisePropertyChanged(() => this.Level);
                    this.InvokeLevelChanged();
                }
            }
        }
        public event EventHandler LevelChanged;

        private void InvokeLevelChanged()
        {
            var handler = this.LevelChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public decimal? ContingentStopDistance
        {
            get
            {
                return this._contingentStopDistance;
            }
            set
            {
                // Lifted nullable comparison treats null to null as unchanged and null to 0 as a
                // change. Clearing a distance therefore does raise the event.
                if (value != this._contingentStopDistance)
                {
                    this._contingentStopDistance = value;
                    this.RaisePropertyChanged(() => this.ContingentStopDistance);
                    this.InvokeContingentStopDistanceChanged();
                }
            }
        }
        public event EventHandler ContingentStopDistanceChanged;

        private void InvokeContingentStopDistanceChanged()
        {
            var handler = this.ContingentStopDistanceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public decimal? ContingentLimitDistance
        {
            get
            {
                return this._contingentLimitDistance;
            }
            set
            {
                if (value != this._contingentLimitDistance)
                {
                    this._contingentLimitDistance = value;
                    this.RaisePropertyChanged(() => this.ContingentLimitDistance);
                    this.InvokeContingentLimitDistanceChanged();
                }
            }
        }
        public event EventHandler ContingentLimitDistanceChanged;

        private void InvokeContingentLimitDistanceChanged()
        {
            var handler = this.ContingentLimitDistanceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public decimal? TrailingStep
        {
            get
            {
                return this._trailingStep;
            }
            set
            {
                if (value != this._trailingStep)
                {
                    this._trailingStep = value;
                    this.RaisePropertyChanged(() => this.TrailingStep);
                    this.InvokeTrailingStepChanged();
                }
            }
        }
        public event EventHandler TrailingStepChanged;

        private void InvokeTrailingStepChanged()
        {
            var handler = this.TrailingStepChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public DateTime? TriggeringTime
        {
            get
            {
                return this._triggeringTime;
            }
            set
            {
                // DateTime equality compares ticks only, not Kind. A UTC value and a Local value
                // with the same ticks count as unchanged and raise no event.
                if (value != this._triggeringTime)
                {
                    this._triggeringTime = value;
                    this.RaisePropertyChanged(() => this.TriggeringTime);
                    this.InvokeTriggeringTimeChanged();
                }
            }
        }
        public event EventHandler TriggeringTimeChanged;

        private void InvokeTriggeringTimeChanged()
        {
            var handler = this.TriggeringTimeChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public bool IsGuaranteed
        {
            get
            {
                return this._isGuaranteed;
            }
            set
            {
                if (value != this._isGuaranteed)
                {
                    this._isGuaranteed = value;
                    this.RaisePropertyChanged(() => this.IsGuaranteed);
                    this.InvokeIsGuaranteedChanged();
                }
            }
        }
        public event EventHandler IsGuaranteedChanged;

        private void InvokeIsGuaranteedChanged()
        {
            var handler = this.IsGuaranteedChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public bool ContingentIsGuaranteedStop
        {
            get
            {
                return this._contingentIsGuaranteedStop;
            }
            set
            {
                if (value != this._contingentIsGuaranteedStop)
                {
                    this._contingentIsGuaranteedStop = value;
                    this.RaisePropertyChanged(() => this.ContingentIsGuaranteedStop);
                    this.InvokeContingentIsGuaranteedStopChanged();
                }
            }
        }
        public event EventHandler ContingentIsGuaranteedStopChanged;

        private void InvokeContingentIsGuaranteedStopChanged()
        {
            var handler = this.ContingentIsGuaranteedStopChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public string Reference
        {
            get
            {
                return this._reference;
            }
            set
            {
                // The string != operator compares contents ordinally, not references. An equal
                // string from a new dto raises nothing, while a change of letter case does.
                if (value != this._reference)
                {
                    this._reference = value;
                    this.RaisePropertyChanged(() => this.Reference);
                    this.InvokeReferenceChanged();
                }
            }
        }
        public event EventHandler ReferenceChanged;

        private void InvokeReferenceChanged()
        {
            var handler = this.ReferenceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public DateTime? ExpiryDateTime
        {
            get
            {
                return this._expiryDateTime;
            }
            set
            {
                if (value != this._expiryDateTime)
                {
                    this._expiryDateTime = value;
                    this.RaisePropertyChanged(() => this.ExpiryDateTime);
                    this.InvokeExpiryDateTimeChanged();
                }
            }
        }
        public event EventHandler ExpiryDateTimeChanged;

        private void InvokeExpiryDateTimeChanged()
        {
            var handler = this.ExpiryDateTimeChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        public decimal Distance
        {
            get
            {
                return this._distance;
            }
            set
            {
                if (value != this._distance)
                {
                    this._distance = value;
                    this.RaisePropertyChanged(() => this.Distance);
                    this.InvokeDistanceChanged();
                }
            }
        }
        public event EventHandler DistanceChanged;

        private void InvokeDistanceChanged()
        {
            var handler = this.DistanceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public CancelledOrderDto ToDto()
        {
            // Arguments are positional and must follow the CancelledOrderDto constructor's
            // parameter order. Several neighbours share a type (TriggerPrice and Level are both
            // decimal; the three distances and TrailingStep are decimal?), so swapping two of them
            // still compiles but silently moves values between fields.
            var dto = new CancelledOrderDto(InstructionIdentifier, OrderType, Quantity, TriggerPrice, Status, LinkedTradeInstructionIdentifier, CurrencyId, Level, ContingentStopDistance, ContingentLimitDistance, TrailingStep, TriggeringTime, IsGuaranteed, ContingentIsGuaranteedStop, Reference, ExpiryDateTime, Distance);
            return dto;
        }

        public bool Equals(CancelledOrderViewModel other)
        {
            // A null argument is never equal. The same reference is always equal without comparing
            // fields.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares all seventeen values that Update copies and ToDto emits. A new field has to
            // be added to Update, ToDto, this method and GetHashCode, or equal-looking instances
            // will diverge.
            return Equals(InstructionIdentifier, other.InstructionIdentifier) && OrderType == other.OrderType && Quantity == other.Quantity && TriggerPrice == other.TriggerPrice && Status == other.Status && Equals(LinkedTradeInstructionIdentifier, other.LinkedTradeInstructionIdentifier) && CurrencyId == other.CurrencyId && Level == other.Level && ContingentStopDistance == other.ContingentStopDistance && ContingentLimitDistance == other.ContingentLimitDistance && TrailingStep == other.TrailingStep && TriggeringTime == other.TriggeringTime && IsGuaranteed == other.IsGuaranteed && ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop && string.Equals(Reference, other.Reference) && ExpiryDateTime == other.ExpiryDateTime && Distance == other.Distance;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a subclass instance never equals a base
            // instance. This keeps a.Equals(b) and b.Equals(a) in agreement.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((CancelledOrderViewModel)obj);
        }

        /// <summary>
        /// Every property feeds the hash, and all setters are public. Changing a property after the
        /// instance is stored in a hash-based set or dictionary leaves it under its old hash, so
        /// lookups stop finding it.
        /// </summary>
        public override int GetHashCode()
        {
            // Overflow wraps instead of throwing. Multiplying by 397 each step spreads the bits
            // and makes the result depend on field order. Example: with a null identifier and
            // OrderType casting to 2, the value is 2 after this step, then 2 * 397 = 794 is XORed
            // with Quantity's hash.
            unchecked
            {
                // A null reference contributes 0, the same as the Nullable<T> hashes below return
                // for a missing value.
                var hashCode = (InstructionIdentifier != null ? InstructionIdentifier.GetHashCode() : 0);
                // The enum's underlying integer is used directly, so reordering or renumbering
                // OrderType members changes every hash.
                hashCode = (hashCode * 397) ^ ((int)OrderType);
                hashCode = (hashCode * 397) ^ Quantity.GetHashCode();
                hashCode = (hashCode * 397) ^ TriggerPrice.GetHashCode();
                hashCode = (hashCode * 397) ^ ((int)Status);
                hashCode = (hashCode * 397) ^ (LinkedTradeInstructionIdentifier != null ? LinkedTradeInstructionIdentifier.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ CurrencyId;
                hashCode = (hashCode * 397) ^ Level.GetHashCode();
                hashCode = (hashCode * 397) ^ ContingentStopDistance.GetHashCode();
                hashCode = (hashCode * 397) ^ ContingentLimitDistance.GetHashCode();
                hashCode = (hashCode * 397) ^ TrailingStep.GetHashCode();
                hashCode = (hashCode * 397) ^ TriggeringTime.GetHashCode();
                hashCode = (hashCode * 397) ^ IsGuaranteed.GetHashCode();
                hashCode = (hashCode * 397) ^ ContingentIsGuaranteedStop.GetHashCode();
                // The string hash is not guaranteed stable across processes, so this value must
                // not be persisted or sent elsewhere.
                hashCode = (hashCode * 397) ^ (Reference != null ? Reference.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ExpiryDateTime.GetHashCode();
                hashCode = (hashCode * 397) ^ Distance.GetHashCode();
                return hashCode;
            }
        }
    }
}
