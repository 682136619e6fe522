/*
 * Holds one closed trade's values from a ClosedTradeDto in change-notifying properties for data
 * binding, and can turn them back into a DTO. The constructor stores the currency and the service,
 * then runs Update. Update pushes each DTO field through its property setter, then rebuilds the
 * cash-amount view models for original quantity and PnL using the stored currency. Each setter
 * compares the new value with its backing field and, only when they differ, raises
 * property-changed and then its own per-property event. Equality and hashing use the seven trade
 * fields, not the cash view models or the currency.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Cirrious.CrossCore;
using Cirrious.MvvmCross.Localization;
using Newtonsoft.Json;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public class ClosedTradeViewModel : TextServiceViewModel
        , IUpdatableViewModel<ClosedTradeDto>
        , IEquatable<ClosedTradeViewModel>
    {
        /// <summary>
        /// Set once at construction and passed to every rebuilt cash amount, so an update can never
        /// change the currency shown.
        /// </summary>
        private readonly CurrencyDto _currency;
        private readonly IViewModelService viewModelService;
        private InstructionIdentifierDto _instructionIdentifier;
        private decimal _closedQuantity;
        private decimal _originalQuantity;
        private decimal _remainingQuantity;
        private decimal _pnl;
        private decimal _tradePrice;
        private string _reference;

        /// <summary>
        /// Replaced wholesale by CustomUpdate, which raises a change notification for each of these two
        /// properties.
        /// </summary>
        public CashAmountViewModel OriginalQuantityCash { get; set; }

        public CashAmountViewModel PnlCash { get; set; }

        /// <summary>
        /// Kept out of JSON and data-contract serialization because the value is computed afresh on
        /// each get from the client service's current product type.
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public IMvxLanguageBinder SharedProductTypeTextSource
        {
            get { return TextService.GetSharedTextSourceForProductType(viewModelService.ClientService.ProductType); }
        }

        /// <summary>
        /// _currency must be assigned before Update runs, because CustomUpdate reads it to build
        /// the cash amounts; moving Update earlier would build them with a null currency.
        /// </summary>
        public ClosedTradeViewModel(ITextService textService, ClosedTradeDto dto, CurrencyDto currency, IViewModelService viewModelService)
            : base(textService)
        {
            _currency = currency;
            this.viewModelService = viewModelService;
            Update(dto);
        }

        /// <summary>
        /// Unlike the scalar setters, this has no equality check: both cash view models are
        /// replaced by new instances and both notifications are raised on every update, even when
        /// the amounts are unchanged.
        /// </summary>
        private void CustomUpdate(ClosedTradeDto update)
        {
            OriginalQuantityCash = new CashAmountViewModel(TextService, _currency, update.OriginalQuantity);
            PnlCash = new CashAmountViewModel(TextService, _currency, update.Pnl);
            RaisePropertyChanged(() => OriginalQuantityCash);
            RaisePropertyChanged(() => PnlCash);
        }

        public virtual void Update(ClosedTradeDto update)
        {
            // Each setter raises its property and its own event only when the value differs, so an
            // unchanged update raises only the two cash amounts.
            InstructionIdentifier = update.InstructionIdentifier;
            ClosedQuantity = update.ClosedQuantity;
            OriginalQuantity = update.OriginalQuantity;
            RemainingQuantity = update.RemainingQuantity;
            Pnl = update.Pnl;
            TradePrice = update.TradePrice;
            Reference = update.Reference;

            // Runs last, so listeners receive the scalar notifications before the cash ones; it
            // reads from the DTO directly, so the values it uses do not depend on the setters
            // above.
            CustomUpdate(update);
        }

        public InstructionIdentifierDto InstructionIdentifier
        {
            get { return _instructionIdentifier; }
            set
            {
                // The static Equals handles null on either side and otherwise defers to the DTO's
                // own Equals, so setting null over null raises nothing.
                if (!Equals(value, _instructionIdentifier))
                {
                    _instructionIdentifier = value;
                    // Property-changed fires before the per-property event, and both fire after
                    // the field is stored, so any handler reading the property sees the new value.
                    RaisePropertyChanged(() => InstructionIdentifier);
                    InvokeInstructionIdentifierChanged();
                }
            }
        }

        public event EventHandler InstructionIdentifierChanged;

        private void InvokeInstructionIdentifierChanged()
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot cause a null dereference.
            var handler = InstructionIdentifierChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public decimal ClosedQuantity
        {
            get { return _closedQuantity; }
            set
            {
                // Decimal comparison is by numeric value and ignores scale. Setting 1.00m over
                // 1.0m raises nothing and keeps the old 1.0m, so the stored scale can lag behind
                // the DTO. The same holds for the other decimal setters.
                if (value != _closedQuantity)
                {
                    _closedQuantity = value;
                    RaisePropertyChanged(() => ClosedQuantity);
                    InvokeClosedQuantityChanged();
                }
            }
        }

        public event EventHandler ClosedQuantityChanged;

        private void InvokeClosedQuantityChanged()
        {
            var handler = ClosedQuantityChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public decimal OriginalQuantity
        {
            get { return _originalQuantity; }
            set
            {
                if (value != _originalQuantity)
                {
                    _originalQuantity = value;
                    RaisePropertyChanged(() => OriginalQuantity);
                    InvokeOriginalQuantityChanged();
                }
            }
        }

        public event EventHandler OriginalQuantityChanged;

        private void InvokeOriginalQuantityChanged()
        {
            var handler = OriginalQuantityChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public decimal RemainingQuantity
        {
            get { return _remainingQuantity; }
            set
            {
                if (value != _remainingQuantity)
                {
                    _remainingQuantity = value;
                    RaisePropertyChanged(() => RemainingQuantity);
                    InvokeRemainingQuantityChanged();
                }
            }
        }

        public event EventHandler RemainingQuantityChanged;

        private void InvokeRemainingQuantityChanged()
        {
            var handler = RemainingQuantityChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public decimal Pnl
        {
            get { return _pnl; }
            set
            {
                if (value != _pnl)
                {
                    _pnl = value;
                    RaisePropertyChanged(() => Pnl);
                    InvokePnlChanged();
                }
            }
        }

        public event EventHandler PnlChanged;

        private void InvokePnlChanged()
        {
            var handler = PnlChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public decimal TradePrice
        {
            get { return _tradePrice; }
            set
            {
                if (value != _tradePrice)
                {
                    _tradePrice = value;
                    RaisePropertyChanged(() => TradePrice);
                    InvokeTradePriceChanged();
                }
            }
        }

        public event EventHandler TradePriceChanged;

        private void InvokeTradePriceChanged()
        {
            var handler = TradePriceChanged;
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
                // String inequality compares content ordinally and case-sensitively, so a change
                // in letter case alone counts as a change and raises both notifications.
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

        public ClosedTradeDto ToDto()
        {
            // Only the seven scalar fields go into the DTO; the cash view models are left out
            // because they are rebuilt from OriginalQuantity and Pnl on every update.
            var dto = new ClosedTradeDto(InstructionIdentifier, ClosedQuantity, OriginalQuantity, RemainingQuantity, Pnl, TradePrice, Reference);
            return dto;
        }

        public bool Equals(ClosedTradeViewModel other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares every scalar field, using the same comparisons as the setters. Two view
            // models built from equal DTOs are therefore equal even if they hold different cash
            // view model instances.
            return Equals(InstructionIdentifier, other.InstructionIdentifier) && ClosedQuantity == other.ClosedQuantity && OriginalQuantity == other.OriginalQuantity && RemainingQuantity == other.RemainingQuantity && Pnl == other.Pnl && TradePrice == other.TradePrice && string.Equals(Reference, other.Reference);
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
            // Requiring the exact runtime type means a subclass instance never equals a plain
            // ClosedTradeViewModel, even with identical fields, which keeps Equals symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((ClosedTradeViewModel)obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the repeated multiply-by-397 wrap on overflow instead of throwing in
            // a checked build.
            unchecked
            {
                // A null identifier or reference contributes 0. Each later field is mixed in by
                // multiplying the running value by 397 and XORing, so the same values in a
                // different field order give a different hash. Because Update changes these
                // fields, the hash changes too; an instance should not be updated while it is a
                // key in a hashed collection.
                var hashCode = (InstructionIdentifier != null ? InstructionIdentifier.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ ClosedQuantity.GetHashCode();
                hashCode = (hashCode*397) ^ OriginalQuantity.GetHashCode();
                hashCode = (hashCode*397) ^ RemainingQuantity.GetHashCode();
                hashCode = (hashCode*397) ^ Pnl.GetHashCode();
                hashCode = (hashCode*397) ^ TradePrice.GetHashCode();
                hashCode = (hashCode*397) ^ (Reference != null ? Reference.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
