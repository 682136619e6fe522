/*
 * Mirrors one account history entry as bindable properties and builds display strings from them.
 * Update copies an AccountHistoryItemDto field by field through the property setters, so only
 * values that actually differ raise the MvvmCross property-changed notification followed by the
 * matching per-property event. ToDto goes the other way and builds a new DTO from the current
 * values. Quantity and Amount are CashAmountViewModel objects that Update and ToDto use in place,
 * so they must be assigned beforehand. Equality and the hash code cover all twelve stored values,
 * and the display properties read localized text through text sources inherited from the base
 * class.
 */
using System;
using Cirrious.CrossCore.Converters;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ValueConverters;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class AccountHistoryItemViewModel : TextServiceViewModel, IUpdatableViewModel<AccountHistoryItemDto>, IEquatable<AccountHistoryItemViewModel>
    {
        /// <summary>
        /// Built once per instance, with the format converter handed to the outer converter as its
        /// inner step. The format gives day/month/year and a 24-hour clock whose hour has no
        /// leading zero, so nine in the morning shows as 9:05:00 and not 09:05:00.
        /// </summary>
        private readonly IMvxValueConverter converter =
            new DateTimeToDeviceTimeZoneValueConverter(new FormatValueConverter("{0:dd/MM/yyyy H:mm:ss}"));
        /// <summary>
        /// Backing fields for the model properties below; in this class each is written only inside
        /// its own setter, so every change made through the class is announced.
        /// </summary>
        private long _generalLedgerReference;
        private DateTime _date;
        private LedgerProcessType _ledgerProcessType;
        private string _marketName;
        private decimal? _openingTradeBookingPrice;
        private decimal? _closingTradeBookingPrice;
        private CashAmountViewModel _quantity;
        private int _currencyId;
        private CashAmountViewModel _amount;
        private DateTime? _tradeMatchBookingDate;
        private decimal _runningAmount;
        private decimal? _exchangeRate;

        public AccountHistoryItemViewModel(ITextService textService) : base(textService)
        {
        }

        public string DateLocal
        {
            // Runs Date through the converter on every read, with no target type, parameter or
            // culture, and turns the result into a string. Nothing is cached, so the text reflects
            // Date as it is when the binding reads it.
            get { return converter.Convert(Date, null, null, null).ToString(); }
        }

        /// <summary>
        /// True only for trades and trade adjustments; every other ledger process type shows
        /// the plain amount label.
        /// </summary>
        public bool PnLLabelVisible
        {
            get
            {
                return (LedgerProcessType == LedgerProcessType.Trade || LedgerProcessType == LedgerProcessType.TradeAdjustment);
            }
        }

        public string PnlText
        {
            get
            {
                // The PnL caption comes from SharedTextSource while the Amount caption comes from
                // this view model's own TextSource, so the two keys are looked up in different
                // text sources.
                return PnLLabelVisible ? SharedTextSource.GetText("PnL") : TextSource.GetText("Amount");
            }
        }

        public string ReferenceLabel
        {
            get
            {
                // The reference number is appended directly after the localized text with no
                // separator, so any spacing must be part of the text itself. Reference 42 gives
                // the text immediately followed by 42.
                return TextSource.GetText("Ref")+GeneralLedgerReference;
            }
        }

        /// <summary>
        /// Each scalar goes through its setter, so unchanged values raise nothing. Quantity and
        /// Amount are not replaced: their existing objects are updated in place, so Amount must
        /// already be set, and Quantity must be set whenever the DTO carries a quantity.
        /// </summary>
        public virtual void Update(AccountHistoryItemDto update)
        {
            GeneralLedgerReference = update.GeneralLedgerReference;
            Date = update.Date;
            LedgerProcessType = update.LedgerProcessType;
            MarketName = update.MarketName;
            OpeningTradeBookingPrice = update.OpeningTradeBookingPrice;
            ClosingTradeBookingPrice = update.ClosingTradeBookingPrice;
            // A null quantity in the DTO leaves the current Quantity as it was instead of clearing
            // it; the cast is only reached once a value is known to be present.
            if (update.Quantity != null)
            {
                Quantity.Update((decimal)update.Quantity);
            }
            CurrencyId = update.CurrencyId;
            Amount.Update(update.Amount);
            TradeMatchBookingDate = update.TradeMatchBookingDate;
            RunningAmount = update.RunningAmount;
            ExchangeRate = update.ExchangeRate;
        }

        #region Model Properties
        public long GeneralLedgerReference
        {
            get { return _generalLedgerReference; }
            set
            {
                // Every setter below follows this pattern: assign the field, raise the MvvmCross
                // property-changed notification, then the per-property event, and do nothing at
                // all when the new value equals the old one.
                if (value != _generalLedgerReference)
                {
                    _generalLedgerReference = value;
                    RaisePropertyChanged(() => GeneralLedgerReference);
                    InvokeGeneralLedgerReferenceChanged();
                }
            }
        }
        public event EventHandler GeneralLedgerReferenceChanged;

        private void InvokeGeneralLedgerReferenceChanged()
        {
            // Copying the delegate first means that a handler removed on another thread between
            // the null check and the call cannot lead to invoking null.
            EventHandler handler = GeneralLedgerReferenceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public DateTime Date
        {
            get { return _date; }
            set
            {
                if (value != _date)
                {
                    _date = value;
                    RaisePropertyChanged(() => Date);
                    InvokeDateChanged();
                }
            }
        }
        public event EventHandler DateChanged;

        private void InvokeDateChanged()
        {
            EventHandler handler = DateChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public LedgerProcessType LedgerProcessType
        {
            get { return _ledgerProcessType; }
            set
            {
                if (value != _ledgerProcessType)
                {
                    _ledgerProcessType = value;
                    RaisePropertyChanged(() => LedgerProcessType);
                    InvokeLedgerProcessTypeChanged();
                }
            }
        }
        public event EventHandler LedgerProcessTypeChanged;

        private void InvokeLedgerProcessTypeChanged()
        {
            EventHandler handler = LedgerProcessTypeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public string MarketName
        {
            get { return _marketName; }
            set
            {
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

        public decimal? OpeningTradeBookingPrice
        {
            get { return _openingTradeBookingPrice; }
            set
            {
                // Lifted comparison on nullable decimals: null equals null, and null against any
                // number counts as a change.
                if (value != _openingTradeBookingPrice)
                {
                    _openingTradeBookingPrice = value;
                    RaisePropertyChanged(() => OpeningTradeBookingPrice);
                    InvokeOpeningTradeBookingPriceChanged();
                }
            }
        }
        public event EventHandler OpeningTradeBookingPriceChanged;

        private void InvokeOpeningTradeBookingPriceChanged()
        {
            EventHandler handler = OpeningTradeBookingPriceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public decimal? ClosingTradeBookingPrice
        {
            get { return _closingTradeBookingPrice; }
            set
            {
                if (value != _closingTradeBookingPrice)
                {
                    _closingTradeBookingPrice = value;
                    RaisePropertyChanged(() => ClosingTradeBookingPrice);
                    InvokeClosingTradeBookingPriceChanged();
                }
            }
        }
        public event EventHandler ClosingTradeBookingPriceChanged;

        private void InvokeClosingTradeBookingPriceChanged()
        {
            EventHandler handler = ClosingTradeBookingPriceChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public CashAmountViewModel Quantity
        {
            get { return _quantity; }
            set
            {
                // Static object.Equals handles null on either side and otherwise defers to the
                // CashAmountViewModel's own Equals, unlike the value comparisons used by the
                // scalar setters.
                if (!Equals(value, _quantity))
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

        public CashAmountViewModel Amount
        {
            get { return _amount; }
            set
            {
                if (!Equals(value, _amount))
                {
                    _amount = value;
                    RaisePropertyChanged(() => Amount);
                    InvokeAmountChanged();
                }
            }
        }
        public event EventHandler AmountChanged;

        private void InvokeAmountChanged()
        {
            EventHandler handler = AmountChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public DateTime? TradeMatchBookingDate
        {
            get { return _tradeMatchBookingDate; }
            set
            {
                if (value != _tradeMatchBookingDate)
                {
                    _tradeMatchBookingDate = value;
                    RaisePropertyChanged(() => TradeMatchBookingDate);
                    InvokeTradeMatchBookingDateChanged();
                }
            }
        }
        public event EventHandler TradeMatchBookingDateChanged;

        private void InvokeTradeMatchBookingDateChanged()
        {
            EventHandler handler = TradeMatchBookingDateChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public decimal RunningAmount
        {
            get { return _runningAmount; }
            set
            {
                if (value != _runningAmount)
                {
                    _runningAmount = value;
                    RaisePropertyChanged(() => RunningAmount);
                    InvokeRunningAmountChanged();
                }
            }
        }
        public event EventHandler RunningAmountChanged;

        private void InvokeRunningAmountChanged()
        {
            EventHandler handler = RunningAmountChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public decimal? ExchangeRate
        {
            get { return _exchangeRate; }
            set
            {
                if (value != _exchangeRate)
                {
                    _exchangeRate = value;
                    RaisePropertyChanged(() => ExchangeRate);
                    InvokeExchangeRateChanged();
                }
            }
        }
        public event EventHandler ExchangeRateChanged;

        private void InvokeExchangeRateChanged()
        {
            EventHandler handler = ExchangeRateChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion

        public AccountHistoryItemDto ToDto()
        {
            // Quantity and Amount are converted through their own ToDto, so both must be non-null
            // here. The arguments follow the DTO constructor's order, which is the same field
            // order Update reads.
            var dto = new AccountHistoryItemDto(GeneralLedgerReference, Date, LedgerProcessType, MarketName,
                OpeningTradeBookingPrice, ClosingTradeBookingPrice, Quantity.ToDto(), CurrencyId, Amount.ToDto(),
                TradeMatchBookingDate, RunningAmount, ExchangeRate);
            return dto;
        }

        #region Equality and HashCode
        public bool Equals(AccountHistoryItemViewModel other)
        {
            // Null is never equal, and the same reference is equal without any field being
            // compared.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares all twelve stored values; MarketName uses ordinal string equality, in which
            // two nulls are equal.
            return GeneralLedgerReference == other.GeneralLedgerReference && Date == other.Date && LedgerProcessType == other.LedgerProcessType && string.Equals(MarketName, other.MarketName) && OpeningTradeBookingPrice == other.OpeningTradeBookingPrice && ClosingTradeBookingPrice == other.ClosingTradeBookingPrice && Quantity == other.Quantity && CurrencyId == other.CurrencyId && Amount == other.Amount && TradeMatchBookingDate.Equals(other.TradeMatchBookingDate) && RunningAmount == other.RunningAmount && ExchangeRate == other.ExchangeRate;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring an exact type match keeps equality symmetric: a subclass instance never
            // equals a base instance, even when every field matches.
            if (obj.GetType() != GetType()) return false;
            return Equals((AccountHistoryItemViewModel)obj);
        }

        public override int GetHashCode()
        {
            // Multiply-by-397-and-xor folds each value into the running hash, and unchecked lets
            // the multiplication wrap instead of throwing under checked arithmetic. With reference
            // 1, the long hashes to 1, and the next step is 1 * 397 = 397 xored with the Date
            // hash.
            unchecked
            {
                int hashCode = GeneralLedgerReference.GetHashCode();
                hashCode = (hashCode * 397) ^ Date.GetHashCode();
                // The enum's underlying integer is mixed in directly instead of its hash.
                hashCode = (hashCode * 397) ^ (int) LedgerProcessType;
                // A null MarketName, Quantity or Amount contributes 0, so a missing member never
                // throws here.
                hashCode = (hashCode * 397) ^ (MarketName != null ? MarketName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ OpeningTradeBookingPrice.GetHashCode();
                hashCode = (hashCode * 397) ^ ClosingTradeBookingPrice.GetHashCode();
                hashCode = (hashCode * 397) ^ (Quantity != null ? Quantity.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ CurrencyId;
                hashCode = (hashCode * 397) ^ (Amount != null ? Amount.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ TradeMatchBookingDate.GetHashCode();
                hashCode = (hashCode * 397) ^ RunningAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ ExchangeRate.GetHashCode();
                return hashCode;
            }
        }
        #endregion
    }
}
