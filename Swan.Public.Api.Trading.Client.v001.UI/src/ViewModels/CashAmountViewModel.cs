/*
 * Holds a currency and a decimal amount and formats them for display. CashAmount and
 * AbsoluteCashAmount put the currency symbol before the amount, and AmountAsBuySell and BuyOrSell
 * turn the sign into localized Buy or Sell text. The setters raise change notifications for the
 * strings derived from each value, so bound views refresh without those strings being stored.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    using System;

    using Model.v001;
    using UI.ViewModels.Base;

    using Services;

    public class CashAmountViewModel : TextServiceViewModel
    {
        private CurrencyDto _currency;

        private decimal _amount;

        public string CashAmount
        {
            get
            {
                return GetCashAmount(Currency, Amount);
            }
        }

        public string AbsoluteCashAmount
        {
            get
            {
                return GetCashAmount(Currency, Math.Abs(Amount));
            }
        }

        public string AmountAsBuySell
        {
            get
            {
                return GetAmountAsBuySell(SharedTextSource.GetText("Buy"), SharedTextSource.GetText("Sell"));
            }
        }

        public string BuyOrSell
        {
            get
            {
                // Zero counts as Buy; only negative amounts read as Sell.
                return _amount<0M  ? SharedTextSource.GetText("Sell") : SharedTextSource.GetText("Buy");
            }
        }

        public CurrencyDto Currency
        {
            get { return _currency; }
            set
            {
                // Compares by reference, so a different but equal CurrencyDto instance still
                // raises the notifications.
                if (!ReferenceEquals(value, _currency))
                {
                    _currency = value;
                    RaisePropertyChanged(() => Currency);
                    RaisePropertyChanged(() => CashAmount);
                    RaisePropertyChanged(() => AbsoluteCashAmount);
                }
            }
        }

        public decimal Amount
        {
            get { return _amount; }
            set
            {
                if (value != _amount)
                {
                    _amount = value;
                    // CashAmount and AbsoluteCashAmount are derived, so they are raised together
                    // with Amount. AmountAsBuySell and BuyOrSell are raised as well.
                    RaisePropertyChanged(() => Amount);
                    RaisePropertyChanged(() => CashAmount);
                    RaisePropertyChanged(() => AbsoluteCashAmount);
                    RaisePropertyChanged(() => AmountAsBuySell);
                    RaisePropertyChanged(() => BuyOrSell);
                }
            }
        }

        public CashAmountViewModel(ITextService textService,
            CurrencyDto currency,
            decimal amount) : base(textService)
        {
            Currency = currency;
            // An amount of zero raises nothing here because _amount already starts at zero.
            Update(amount);
        }

        public void Update(decimal amount)
        {
            Amount = amount;
        }

        private string GetCashAmountFormat(CurrencyDto currency)
        {
            // Currency Id 6 formats with no decimal places and every other currency with two:
            // amount 12.3 gives the symbol followed by 12 or by 12.30.
            var dps = currency.Id == 6 ? "0" : "0.00";
            // The sign comes after the symbol, so -5 prints as the symbol then -5.00;
            // AbsoluteCashAmount avoids that by formatting Math.Abs(Amount).
            var format = currency.Symbol + "{0:"+dps+"}";
            return format;
        }

        private string GetCashAmount(CurrencyDto currency, decimal amount)
        {
            // Both currency.Id and currency.Symbol are read, so reading CashAmount with a null
            // Currency throws a NullReferenceException.
            var format = GetCashAmountFormat(currency);
            var cashAmount = string.Format(format, amount);
            return cashAmount;
        }

        public string GetAmountAsBuySell(string buy, string sell)
        {
            // The caller supplies the Buy and Sell words; with -5 and two decimals the result is
            // the sell word, a space, then the symbol and 5.00.
            var buySell = _amount < 0M ? sell : buy;
            var format =  string.Format("{0} {1}", buySell, AbsoluteCashAmount);
            return format;
        }

        public decimal ToDto()
        {
            return Amount;
        }
    }
}
