/*
 * Wraps an opened-trade record in a bindable object and can turn it back into the same kind of
 * record. The constructor builds QuantityCash from the starting quantity and currency, then copies
 * every field through Update. Each property setter ignores a value equal to the current one;
 * otherwise it stores it, raises the framework's property-changed notification and then fires its
 * own per-property event. ToDto, Equals and GetHashCode all use the same eight values that Update
 * copies. QuantityCash and the currency play no part in any of them.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    /// <summary>
    /// Instances compare by their current field values, so equality and hash code change whenever a
    /// property is updated.
    /// </summary>
    public class OpenedTradeViewModel : TextServiceViewModel, IUpdatableViewModel<OpenedTradeDto>, IEquatable<OpenedTradeViewModel>
    {
        public CashAmountViewModel QuantityCash { get; set; }
        /// <summary>
        /// Kept only for building QuantityCash; nothing else reads it.
        /// </summary>
        private readonly CurrencyDto _currency;

        /// <summary>
        /// QuantityCash is created before Update runs and reflects only this first quantity,
        /// because later Update calls change Quantity but never rebuild QuantityCash.
        /// </summary>
        public OpenedTradeViewModel(ITextService textService, OpenedTradeDto dto, CurrencyDto currency)
            : base(textService)
        {
            _currency = currency;
            QuantityCash = new CashAmountViewModel(TextService, _currency, dto.Quantity);
            Update(dto);
        }

        /// <summary>
        /// Each assignment goes through its setter, so only fields whose values differ raise
        /// notifications. Applying the same record twice raises nothing the second time.
        /// </summary>
        public virtual void Update(OpenedTradeDto update)
        {
            InstructionIdentifier = update.InstructionIdentifier;
            Quantity = update.Quantity;
            NewOpenQuantity = update.NewOpenQuantity;
            CurrencyId = update.CurrencyId;
            TradePrice = update.TradePrice;
            RequestedPrice = update.RequestedPrice;
            Reference = update.Reference;
            MarketExpiry = update.MarketExpiry;
        }

        private InstructionIdentifierDto _instructionIdentifier;

        public InstructionIdentifierDto InstructionIdentifier
        {
            get { return _instructionIdentifier; }
            set
            {
                // The static object.Equals accepts null on either side before deferring to the
                // value's own Equals, so clearing or setting the identifier never throws here.
                if (Equals(value, _instructionIdentifier)) return;

                _instructionIdentifier = value;
                RaisePropertyChanged(() => InstructionIdentifier);
                InvokeInstructionIdentifierChanged();
            }
        }

        public event EventHandler InstructionIdentifierChanged;

        private void InvokeInstructionIdentifierChanged()
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null invocation.
            EventHandler handler = InstructionIdentifierChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private decimal _quantity;

        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                // Decimal equality ignores scale, so changing 1.0m to 1.00m counts as no change
                // and raises nothing.
                if (value == _quantity) return;

                _quantity = value;
                RaisePropertyChanged(() => Quantity);
                InvokeQuantityChanged();
            }
        }

        public event EventHandler QuantityChanged;

        private void InvokeQuantityChanged()
        {
            EventHandler handler = QuantityChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private decimal _newOpenQuantity;

        public decimal NewOpenQuantity
        {
            get { return _newOpenQuantity; }
            set
            {
                if (value == _newOpenQuantity) return;

                _newOpenQuantity = value;
                RaisePropertyChanged(() => NewOpenQuantity);
                InvokeNewOpenQuantityChanged();
            }
        }

        public event EventHandler NewOpenQuantityChanged;

        private void InvokeNewOpenQuantityChanged()
        {
            EventHandler handler = NewOpenQuantityChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private int _currencyId;

        public int CurrencyId
        {
            get { return _currencyId; }
            set
            {
                if (value == _currencyId) return;

                _currencyId = value;
                RaisePropertyChanged(() => CurrencyId);
                InvokeCurrencyIdChanged();
            }
        }

        public event EventHandler CurrencyIdChanged;

        private void InvokeCurrencyIdChanged()
        {
            EventHandler handler = CurrencyIdChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private decimal _tradePrice;

        public decimal TradePrice
        {
            get { return _tradePrice; }
            set
            {
                if (value == _tradePrice) return;

                _tradePrice = value;
                RaisePropertyChanged(() => TradePrice);
                InvokeTradePriceChanged();
            }
        }

        public event EventHandler TradePriceChanged;

        private void InvokeTradePriceChanged()
        {
            EventHandler handler = TradePriceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private decimal _requestedPrice;

        public decimal RequestedPrice
        {
            get { return _requestedPrice; }
            set
            {
                if (value == _requestedPrice) return;

                _requestedPrice = value;
                RaisePropertyChanged(() => RequestedPrice);
                InvokeRequestedPriceChanged();
            }
        }

        public event EventHandler RequestedPriceChanged;

        private void InvokeRequestedPriceChanged()
        {
            EventHandler handler = RequestedPriceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private string _reference;

        public string Reference
        {
            get { return _reference; }
            set
            {
                // String == compares contents, so assigning an equal string from a new record
                // raises nothing.
                if (value == _reference) return;

                _reference = value;
                RaisePropertyChanged(() => Reference);
                InvokeReferenceChanged();
            }
        }

        public event EventHandler ReferenceChanged;

        private void InvokeReferenceChanged()
        {
            EventHandler handler = ReferenceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private DateTime? _marketExpiry;

        public DateTime? MarketExpiry
        {
            get { return _marketExpiry; }
            set
            {
                // DateTime equality compares ticks and ignores Kind. A new value with the same
                // ticks but a different Kind is dropped and the stored Kind stays.
                if (value == _marketExpiry) return;

                _marketExpiry = value;
                RaisePropertyChanged(() => MarketExpiry);
                InvokeMarketExpiryChanged();
            }
        }

        /// <summary>
        /// Nothing raises a change notification for this derived value, so bindings to it must
        /// refresh when MarketExpiryChanged or MarketExpiry's notification fires.
        /// </summary>
        public DateTime? LocalMarketExpiry
        {
            get
            {
                if (MarketExpiry != null)
                {
                    DateTime value = MarketExpiry.Value;
                    // Local values are returned unchanged, and any other Kind is treated as UTC.
                    // For example, 12:00 UTC on a device at UTC+2 comes back as 14:00 Local. The
                    // Local check also keeps ConvertTimeFromUtc from receiving a Local value.
                    return value.Kind == DateTimeKind.Local
                               ? MarketExpiry
                               : TimeZoneInfo.ConvertTimeFromUtc(MarketExpiry.Value, TimeZoneInfo.Local);
                }
                
                return null;
            }
        }

        public event EventHandler MarketExpiryChanged;

        private void InvokeMarketExpiryChanged()
        {
            EventHandler handler = MarketExpiryChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public OpenedTradeDto ToDto()
        {
            // Arguments follow the record constructor's parameter order, so reordering them would
            // silently swap same-typed values such as the two prices.
            var dto = new OpenedTradeDto(InstructionIdentifier, Quantity, NewOpenQuantity, CurrencyId, TradePrice, RequestedPrice, Reference, MarketExpiry);
            return dto;
        }

        public bool Equals(OpenedTradeViewModel other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Nullable Equals treats two missing expiries as equal.
            return Equals(InstructionIdentifier, other.InstructionIdentifier) && Quantity == other.Quantity && NewOpenQuantity == other.NewOpenQuantity && CurrencyId == other.CurrencyId && TradePrice == other.TradePrice && RequestedPrice == other.RequestedPrice && string.Equals(Reference, other.Reference) && MarketExpiry.Equals(other.MarketExpiry);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact-type check keeps an instance of a derived class from equalling a base
            // instance with the same values.
            if (obj.GetType() != GetType()) return false;
            return Equals((OpenedTradeViewModel) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // This uses the usual multiply-by-397 and XOR combination, and unchecked lets the
                // product wrap on overflow instead of throwing. Because the hash follows mutable
                // properties, an instance kept as a dictionary key or set member must not be
                // updated while stored.
                int hashCode = (InstructionIdentifier != null ? InstructionIdentifier.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Quantity.GetHashCode();
                hashCode = (hashCode*397) ^ NewOpenQuantity.GetHashCode();
                // The int identifier is mixed in directly as its own hash.
                hashCode = (hashCode*397) ^ CurrencyId;
                hashCode = (hashCode*397) ^ TradePrice.GetHashCode();
                hashCode = (hashCode*397) ^ RequestedPrice.GetHashCode();
                hashCode = (hashCode*397) ^ (Reference != null ? Reference.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ MarketExpiry.GetHashCode();
                return hashCode;
            }
        }
    }
}
