/*
 * Cash amount view model that adds a price and formats the stake as the absolute cash amount, an
 * at sign and the price; the quantity goes to the base class through Update.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    using System.Linq.Expressions;
    using Services;
    using Swan.Public.Api.Trading.Model.v001;

    public class TradeStakeViewModel : CashAmountViewModel
    {
        private decimal _price;

        public TradeStakeViewModel(ITextService textService, CurrencyDto currency, decimal quantity, decimal price) : base(textService, currency, quantity)
        {
            // The base constructor already receives the quantity, and Update applies it again
            // before setting the price.
            Update(quantity, price);
        }

        public void Update(decimal quantity, decimal price)
        {
            Update(quantity);
            Price = price;
        }

        public decimal Price
        {
            get { return _price; }
            set
            {
                if (value == _price) return;

                _price = value;

                RaisePropertyChanged(() => Price);
                // Stake is computed from Price, so its change is raised here together with Price.
                RaisePropertyChanged(() => Stake);
            }
        }

        public string StakeWithBuySell
        {
            get
            {
                // BuyOrSell comes from the base class; the result is that text, a space, then the
                // stake string.
                return this.BuyOrSell + " " + this.Stake;
            }
        }

        public string Stake
        {
            get
            {
                return GetStakeString();
            }
        }

        public string GetStakeString()
        {
            return $"{AbsoluteCashAmount} @ {Price}";
        }
    }
}
