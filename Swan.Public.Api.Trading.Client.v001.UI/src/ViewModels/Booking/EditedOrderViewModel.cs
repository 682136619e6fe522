using System;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    /// <summary>
    /// Represents an amendment to an order
    /// </summary>
    public class EditedOrderViewModel : TextServiceViewModel, IOrderResponseViewModel, IUpdatableViewModel<EditedOrderDto>, IEquatable<EditedOrderViewModel>
    {
        /// <summary>
        /// This is fixed at construction and Update never replaces it, so a later change to
        /// CurrencyId leaves QuantityCash in this original currency.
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

        /// <summary>
        /// View-ready related property
        /// </summary>
        public CashAmountViewModel QuantityCash { get; private set; }

        /// <summary>
        /// Complete EditedOrderViewModel constructor
        /// </summary>
        /// <param name="textService">text service</param>
        /// <param name="dto">data</param>
        /// <param name="currency">related currency</param>
        public EditedOrderViewModel(ITextService textService, EditedOrderDto dto, CurrencyDto currency) 
            : base(textService)
        {
            // This must be assigned before Update runs, because CustomUpdate reads this field to
            // build QuantityCash during construction.
            this.currency = currency;
            Update(dto);
        }

        /// <summary>
        /// This runs after every property is set and always builds a new QuantityCash from
        /// update.Quantity, even when Quantity itself did not change.
        /// </summary>
        private void CustomUpdate(EditedOrderDto update)
        {
            // update pseudo properties
            QuantityCash = new CashAmountViewModel(TextService, currency, update.Quantity);
            RaisePropertyChanged(() => QuantityCash);
        }
        
        /// <summary>
        /// Update contents of EditedOrderViewModel with change in EditedOrderDto
        /// </summary>
        /// <param name="update">data</param>
        public virtual void Update(EditedOrderDto update)
        {
            // update all properties
            InstructionIdentifier = update.InstructionIdentifier;
            // Setters run one at a time in this order, so a change handler for an earlier property
            // sees later properties still holding the previous values. Each setter raises nothing
            // when its value is unchanged, so applying the same dto twice raises only QuantityCash.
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

            // update pseudo properties
            CustomUpdate(update);          
        }
        
        /// <summary>
        /// The priceable identifier for which you want to change the order
        /// </summary>
        public InstructionIdentifierDto InstructionIdentifier
        {
            get { return _instructionIdentifier; }
            // object.Equals handles null on either side and otherwise uses the identifier type's
            // own Equals. PropertyChanged is raised before the named event, so bindings see the
            // new value before EventHandler subscribers run.
            set { if (!Equals(value, _instructionIdentifier)) { _instructionIdentifier = value; RaisePropertyChanged(() => InstructionIdentifier); InvokeInstructionIdentifierChanged(); } }
        }
        public event EventHandler InstructionIdentifierChanged; 
        
        private void InvokeInstructionIdentifierChanged()
        {
            // Copying the delegate first means a subscriber that unsubscribes after the null check
            // cannot turn the invoke into a NullReferenceException.
            var handler = InstructionIdentifierChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The type of the order
        /// </summary>
        public OrderType OrderType
        {
            get { return _orderType; }
            set { if (value != _orderType) { _orderType = value; RaisePropertyChanged(() => OrderType); InvokeOrderTypeChanged(); } }
        }
        public event EventHandler OrderTypeChanged; 
        
        private void InvokeOrderTypeChanged()
        {
            var handler = OrderTypeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The size of the order in the base currency of the market
        /// </summary>
        public decimal Quantity
        {
            get { return _quantity; }
            // Decimal equality ignores trailing zeros, so setting 1.00 after 1.0 counts as no
            // change: the stored value keeps its old scale and no event is raised.
            set { if (value != _quantity) { _quantity = value; RaisePropertyChanged(() => Quantity); InvokeQuantityChanged(); } }
        }
        public event EventHandler QuantityChanged; 
        
        private void InvokeQuantityChanged()
        {
            var handler = QuantityChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The level at which you would like the order to be triggered
        /// </summary>
        public decimal TriggerPrice
        {
            get { return _triggerPrice; }
            set { if (value != _triggerPrice) { _triggerPrice = value; RaisePropertyChanged(() => TriggerPrice); InvokeTriggerPriceChanged(); } }
        }
        public event EventHandler TriggerPriceChanged; 
        
        private void InvokeTriggerPriceChanged()
        {
            var handler = TriggerPriceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The status of the order
        /// </summary>
        public OrderStatus Status
        {
            get { return _status; }
            set { if (value != _status) { _status = value; RaisePropertyChanged(() => Status); InvokeStatusChanged(); } }
        }
        public event EventHandler StatusChanged; 
        
        private void InvokeStatusChanged()
        {
            var handler = StatusChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// If the instruction has been sent from a priceable&#x27;s user interface then this identifier will be set, allowing the user interface to identify which view of that priceable has generated this instruction.  You can only edit the stops on trades which have this set, and only if you pass this reference in on the message. This field is used internally by spread bet clients that allow you to bet through multiple touchscreens on the same page.
        /// </summary>
        public InstructionIdentifierDto LinkedTradeInstructionIdentifier
        {
            get { return _linkedTradeInstructionIdentifier; }
            set { if (!Equals(value, _linkedTradeInstructionIdentifier)) { _linkedTradeInstructionIdentifier = value; RaisePropertyChanged(() => LinkedTradeInstructionIdentifier); InvokeLinkedTradeInstructionIdentifierChanged(); } }
        }
        public event EventHandler LinkedTradeInstructionIdentifierChanged; 
        
        private void InvokeLinkedTradeInstructionIdentifierChanged()
        {
            var handler = LinkedTradeInstructionIdentifierChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The Id of the new currency for the order
        /// </summary>
        public int CurrencyId
        {
            get { return _currencyId; }
            set { if (value != _currencyId) { _currencyId = value; RaisePropertyChanged(() => CurrencyId); InvokeCurrencyIdChanged(); } }
        }
        public event EventHandler CurrencyIdChanged; 
        
        private void InvokeCurrencyIdChanged()
        {
            var handler = CurrencyIdChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The new level for your order
        /// </summary>
        public decimal Level
        {
            get { return _level; }
            set { if (value != _level) { _level = value; RaisePropertyChanged(() => Level); InvokeLevelChanged(); } }
        }
        public event EventHandler LevelChanged; 
        
        private void InvokeLevelChanged()
        {
            var handler = LevelChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The new stop for your order
        /// </summary>
        public decimal? ContingentStopDistance
        {
            get { return _contingentStopDistance; }
            // Lifted comparison treats two nulls as equal but null and 0 as different, so clearing
            // a distance to null raises the change events.
            set { if (value != _contingentStopDistance) { _contingentStopDistance = value; RaisePropertyChanged(() => ContingentStopDistance); InvokeContingentStopDistanceChanged(); } }
        }
        public event EventHandler ContingentStopDistanceChanged; 
        
        private void InvokeContingentStopDistanceChanged()
        {
            var handler = ContingentStopDistanceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The new limit for your order
        /// </summary>
        public decimal? ContingentLimitDistance
        {
            get { return _contingentLimitDistance; }
            set { if (value != _contingentLimitDistance) { _contingentLimitDistance = value; RaisePropertyChanged(() => ContingentLimitDistance); InvokeContingentLimitDistanceChanged(); } }
        }
        public event EventHandler ContingentLimitDistanceChanged; 
        
        private void InvokeContingentLimitDistanceChanged()
        {
            var handler = ContingentLimitDistanceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The new trailing step for the stop on your order
        /// </summary>
        public decimal? TrailingStep
        {
            get { return _trailingStep; }
            set { if (value != _trailingStep) { _trailingStep = value; RaisePropertyChanged(() => TrailingStep); InvokeTrailingStepChanged(); } }
        }
        public event EventHandler TrailingStepChanged; 
        
        private void InvokeTrailingStepChanged()
        {
            var handler = TrailingStepChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The new time in which you would like the order to be triggered
        /// </summary>
        public DateTime? TriggeringTime
        {
            get { return _triggeringTime; }
            // DateTime equality compares ticks only and ignores Kind, so a Utc value and a Local
            // value with the same ticks count as unchanged.
            set { if (!Equals(value, _triggeringTime)) { _triggeringTime = value; RaisePropertyChanged(() => TriggeringTime); InvokeTriggeringTimeChanged(); } }
        }
        public event EventHandler TriggeringTimeChanged; 
        
        private void InvokeTriggeringTimeChanged()
        {
            var handler = TriggeringTimeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// Specifies whether the order has guaranteed stop protection. There may be additional charges on placing or amending a guaranteed stop
        /// </summary>
        public bool IsGuaranteed
        {
            get { return _isGuaranteed; }
            set { if (value != _isGuaranteed) { _isGuaranteed = value; RaisePropertyChanged(() => IsGuaranteed); InvokeIsGuaranteedChanged(); } }
        }
        public event EventHandler IsGuaranteedChanged; 
        
        private void InvokeIsGuaranteedChanged()
        {
            var handler = IsGuaranteedChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// Specifies whether the contingent stop has guaranteed stop protection. There may be additional charges on placing or amending a guaranteed stop
        /// </summary>
        public bool ContingentIsGuaranteedStop
        {
            get { return _contingentIsGuaranteedStop; }
            set { if (value != _contingentIsGuaranteedStop) { _contingentIsGuaranteedStop = value; RaisePropertyChanged(() => ContingentIsGuaranteedStop); InvokeContingentIsGuaranteedStopChanged(); } }
        }
        public event EventHandler ContingentIsGuaranteedStopChanged; 
        
        private void InvokeContingentIsGuaranteedStopChanged()
        {
            var handler = ContingentIsGuaranteedStopChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        
        /// <summary>
        /// This is compared and hashed by string value, and null is hashed as 0.
        /// </summary>
        public string Reference
        {
            get { return _reference; }
            // String != compares contents ordinally, not references. Null and the empty string
            // count as different values.
            set { if (value != _reference) { _reference = value; RaisePropertyChanged(() => Reference); InvokeReferenceChanged(); } }
        }
        public event EventHandler ReferenceChanged; 
        
        private void InvokeReferenceChanged()
        {
            var handler = ReferenceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// A nullable expiry date. Only used if ExpiryType = GOOD_TILL_DATE
        /// </summary>
        public DateTime? ExpiryDateTime
        {
            get { return _expiryDateTime; }
            set { if (!Equals(value, _expiryDateTime)) { _expiryDateTime = value; RaisePropertyChanged(() => ExpiryDateTime); InvokeExpiryDateTimeChanged(); } }
        }
        public event EventHandler ExpiryDateTimeChanged; 
        
        private void InvokeExpiryDateTimeChanged()
        {
            var handler = ExpiryDateTimeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// The distance between the order and the current market price
        /// </summary>
        public decimal Distance
        {
            get { return _distance; }
            set { if (value != _distance) { _distance = value; RaisePropertyChanged(() => Distance); InvokeDistanceChanged(); } }
        }
        public event EventHandler DistanceChanged; 
        
        private void InvokeDistanceChanged()
        {
            var handler = DistanceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        

        /// <summary>
        /// Conversion from EditedOrderViewModel to EditedOrderDto
        /// </summary>
        /// <returns>data</returns>
        public EditedOrderDto ToDto()
        {
            // The arguments are positional and many share the decimal type, so they must stay in
            // the dto constructor's order. A swapped pair still compiles and silently moves the
            // values.
            return new EditedOrderDto(this.InstructionIdentifier, this.OrderType, this.Quantity, this.TriggerPrice, this.Status, this.LinkedTradeInstructionIdentifier, this.CurrencyId, this.Level, this.ContingentStopDistance, this.ContingentLimitDistance, this.TrailingStep, this.TriggeringTime, this.IsGuaranteed, this.ContingentIsGuaranteedStop, this.Reference, this.ExpiryDateTime, this.Distance);
        }

        /// <summary>
        /// Equality check with another EditedOrderViewModel object
        /// </summary>
        /// <param name="other">The other object against which you are checking</param>
        /// <returns>equality outcome</returns>
        public bool Equals(EditedOrderViewModel other)
        {
			if (ReferenceEquals(null, other)) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            // These are the same seventeen fields that GetHashCode, ToDto and Update use, so a new
            // field needs adding to all four. QuantityCash and the constructor's currency are not
            // compared, so two instances holding different currencies can still be equal.
            return 
            	Equals(InstructionIdentifier, other.InstructionIdentifier)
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
            	&& TriggeringTime == other.TriggeringTime
            	&& IsGuaranteed == other.IsGuaranteed
            	&& ContingentIsGuaranteedStop == other.ContingentIsGuaranteedStop
            	&& string.Equals(Reference, other.Reference)
            	&& ExpiryDateTime == other.ExpiryDateTime
            	&& Distance == other.Distance;
        }

        /// <summary>
        /// Equality check with another object
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            // The exact type check means an instance of a derived type never equals a base
            // instance, so a.Equals(b) and b.Equals(a) always agree.
            if (obj.GetType() != GetType()) { return false; }
            return Equals((EditedOrderViewModel) obj);
        }

        /// <summary>
        /// Hash computation to assist uniqueness when comparing objects
        /// </summary>
        public override int GetHashCode()
        {
			// The running product overflows quickly, and unchecked keeps it wrapping instead of
			// throwing when the build enables overflow checking.
			unchecked
			{
				// A null identifier, reference or nullable value contributes 0. For example, a
				// null identifier and an OrderType of 2 give (0 * 397) ^ 2 = 2, and the next step
				// starts from 2 * 397 = 794.
				var hashCode = InstructionIdentifier != null ? InstructionIdentifier.GetHashCode() : 0;
				// Enums are cast to their integer value. Multiplying by the odd number 397 before
				// each XOR makes the result depend on field order, so swapping two equal-typed
				// values usually changes the hash.
				hashCode = (hashCode * 397) ^ (int) OrderType;
				hashCode = (hashCode * 397) ^ Quantity.GetHashCode();
				hashCode = (hashCode * 397) ^ TriggerPrice.GetHashCode();
				hashCode = (hashCode * 397) ^ (int) Status;
				hashCode = (hashCode * 397) ^ (LinkedTradeInstructionIdentifier != null ? LinkedTradeInstructionIdentifier.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ CurrencyId;
				hashCode = (hashCode * 397) ^ Level.GetHashCode();
				// Nullable GetHashCode returns 0 when there is no value, which is the same as the
				// null branches above.
				hashCode = (hashCode * 397) ^ ContingentStopDistance.GetHashCode();
				hashCode = (hashCode * 397) ^ ContingentLimitDistance.GetHashCode();
				hashCode = (hashCode * 397) ^ TrailingStep.GetHashCode();
				hashCode = (hashCode * 397) ^ TriggeringTime.GetHashCode();
				hashCode = (hashCode * 397) ^ IsGuaranteed.GetHashCode();
				hashCode = (hashCode * 397) ^ ContingentIsGuaranteedStop.GetHashCode();
				hashCode = (hashCode * 397) ^ (Reference != null ? Reference.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ ExpiryDateTime.GetHashCode();
				hashCode = (hashCode * 397) ^ Distance.GetHashCode();
				// Every field has a public setter and Update rewrites them, so the hash changes
				// with the object. An instance stored in a hashed collection must be removed
				// before it is changed and added again afterwards.
				return hashCode;
			}
        }
    }
}
