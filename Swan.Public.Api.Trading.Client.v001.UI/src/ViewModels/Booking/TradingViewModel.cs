/*
 * Drives a trading menu for one market. The constructor builds the menu items. Both the item
 * command and the market-info command funnel into SelectTradingMenuItem, which checks the market
 * through IsMarketViewModelValid for the entity type each option needs and then shows the matching
 * view model or chart. Buy and sell clicks reuse the trade-booking path with the current
 * direction, and any failed check publishes its message as an error.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    using System.Collections.Generic;
    using System.Windows.Input;

    using Markets;
    using UI.Services;

    public class TradingViewModel : TradingViewModelBase
    {
        private List<MenuItem> _tradingMenuItems;

        public List<MenuItem> TradingMenuItems
        {
            get { return _tradingMenuItems; }

            set
            {
                _tradingMenuItems = value;
                // Raising the change lets bound views pick up a replaced list; items later added
                // to the existing list, as the chart entry is in the constructor, raise no
                // notification.
                RaisePropertyChanged(() => TradingMenuItems);
            }
        }

        public ICommand SelectTradingMenuItemCommand
        {
            get
            {
                // Each read of this property builds a new command; the tapped MenuItem's
                // CommandParameter is the option that gets dispatched.
                return ViewModelService.CreateSessionCommand<MenuItem>(item => 
                    SelectTradingMenuItem(item.CommandParameter));
            }
        }

        public ICommand MarketInfoCommand
        {
            get
            {
                // Opens market info directly, taking the same validated path as picking the
                // MarketInfo item from the menu.
                return ViewModelService.CreateSessionCommand(() => 
                    this.SelectTradingMenuItem(MenuItemOption.MarketInfo));
            }
        }

        private void SelectTradingMenuItem(MenuItemOption option)
        {
            // Stays empty for TradeBooking, whose path publishes its own error, and for options
            // with no case, so nothing is published twice or without cause.
            var validationMessage = string.Empty;
            switch (option)
            {
                case MenuItemOption.TradeBooking:
                    NavigateToTradeBooking(TradeDirection.None);
                    break;

                case MenuItemOption.OrderBooking:
                    // Orders are validated as TradingEntityType.Order, while market info and chart
                    // only need NotSpecified.
                    if (IsMarketViewModelValid(TradingEntityType.Order, out validationMessage))
                    {
                        ShowViewModel<OrderBookingRequestViewModel>(new { marketId = MarketViewModel.Id, direction = TradeDirection.None });
                    }
                    break;

                case MenuItemOption.MarketInfo:
                    if (IsMarketViewModelValid(TradingEntityType.NotSpecified, out validationMessage))
                    {
                        ShowViewModel<MarketInfoViewModel>(new { marketId = MarketViewModel.Id, direction = TradeDirection.None });
                    }
                    break;

                case MenuItemOption.Chart:
                    if (IsMarketViewModelValid(TradingEntityType.NotSpecified, out validationMessage))
                    {
                        ViewModelService.NavigationService.ShowChart(MarketViewModel);
                    }
                    break;
            }

            if (!string.IsNullOrEmpty(validationMessage))
            {
                PublishErrorMessage(validationMessage);
            }
        }

        public TradingViewModel(IViewModelService viewModelService) : base(TradingEntityType.NotSpecified, viewModelService)
        {
            TradingMenuItems = new List<MenuItem>
                                   {
                                       MenuItem.GetMenuItem(MenuItemOption.TradeBooking, this.TextSource),
                                       MenuItem.GetMenuItem(MenuItemOption.OrderBooking, this.TextSource),
                                       MenuItem.GetMenuItem(MenuItemOption.MarketInfo, this.TextSource)
                                   };

            // The chart entry is appended only when the client service reports charts as
            // available, so the list holds three or four items.
            if (ViewModelService.ClientService.ChartsAvailable)
            {
                TradingMenuItems.Add(MenuItem.GetMenuItem(MenuItemOption.Chart, TextSource));
            }
        }

        public override void DoStart()
        {
            // The direction is reset after the base start so the screen starts with no buy or sell
            // side selected, whatever the base start left behind.
            base.DoStart();
            // Ensure that Direction is None
            this.MarketBuySellViewModel.Direction = TradeDirection.None;
        }

        protected override bool AreLimitedRiskSettingsValid
        {
            // This view model never blocks on limited-risk settings.
            get { return true; }
        }

        protected override void BuySellClicked()
        {
            // Passes the side the user picked, unlike the menu entry, which always books with
            // TradeDirection.None.
            NavigateToTradeBooking(this.MarketBuySellViewModel.Direction);
        }

        private void NavigateToTradeBooking(TradeDirection direction)
        {
            var validationMessage = string.Empty;
            if (IsMarketViewModelValid(TradingEntityType.Trade, out validationMessage))
            {
                ShowViewModel<TradeBookingRequestViewModel>(new { marketId = MarketViewModel.Id, direction = direction });
            }
            else
            {
                PublishErrorMessage(validationMessage);
                // On a failed check the picked side is cleared so the buy/sell control does not
                // stay selected.
                this.MarketBuySellViewModel.Direction = TradeDirection.None;
            }
        }
    }
}
