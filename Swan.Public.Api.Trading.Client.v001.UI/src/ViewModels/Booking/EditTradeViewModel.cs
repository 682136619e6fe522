/*
 * Loads one existing trade by its surrogate id, shows it with its market, and lets the user close
 * it or open linked orders, market info or a chart. Init stores the id, then AsyncLoad fetches the
 * trade model through TryLoadAsync with a try-get delegate and a load delegate, and SetTradeModel
 * builds the trade view model, subscribes to its events and fixes direction and quantity from the
 * trade's signed quantity. Status changes rebuild the menu and re-raise TradeEditable. Closing
 * submits a booking with the opposite sign of the position. Handlers are detached before booking,
 * reattached on booking error, and released on stop and dispose.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public class EditTradeViewModel : TradeBookingRequestViewModel
    {
        /// <summary>
        /// Set only by Init; every trading-service lookup here uses it, so Init must run before
        /// AsyncLoad or any menu action.
        /// </summary>
        private InstructionIdentifierDto _tradeId;

        private ITradeModel _tradeModel;
        private TradeViewModel _tradeViewModel;
        private List<MenuItem> _tradingMenuItems;

        private ITradeModel TradeModel
        {
            get { return _tradeModel; }
            set
            {
                if (ReferenceEquals(_tradeModel, value))
                {
                    return;
                }
                _tradeModel = value;
            }
        }

        public TradeViewModel TradeViewModel
        {
            get { return _tradeViewModel; }
            // Calling UpdateTradeStatus here makes the menu and TradeEditable follow a newly
            // assigned trade at once, without waiting for a status event.
            private set
            {
                _tradeViewModel = value;
                RaisePropertyChanged(() => TradeViewModel);
                UpdateTradeStatus();
            }
        }

        /// <summary>
        /// False whenever MarketViewModel or TradeViewModel is null. Not a stored value: it is
        /// recomputed when CanSubmitBooking, CheckIsMarketViewModelValid or UpdateTradeStatus raise
        /// a change for it.
        /// </summary>
        public bool TradeEditable { get { return MarketViewModel != null && MarketViewModel.CanBookTrade && TradeViewModel != null && TradeViewModel.Status == TradeStatus.Open && CanSubmitBooking; } }
        
        public override bool CanSubmitBooking
        {
            get { return base.CanSubmitBooking; }
            set
            {
                // TradeEditable reads CanSubmitBooking, so each change here must also notify
                // TradeEditable.
                base.CanSubmitBooking = value;
                RaisePropertyChanged(() => TradeEditable);
            }
        }

        public List<MenuItem> TradingMenuItems
        {
            get { return _tradingMenuItems; }
            set
            {
                _tradingMenuItems = value;
                RaisePropertyChanged(() => TradingMenuItems);
            }
        }

        public ICommand SelectTradingMenuItemCommand
        {
            // A new command is created on each get; it forwards the tapped item's CommandParameter
            // to SelectTradingMenuItem.
            get { return ViewModelService.CreateSessionCommand<MenuItem>(item => SelectTradingMenuItem(item.CommandParameter)); }
        }

        public EditTradeViewModel(IViewModelService viewModelService) : base(viewModelService)
        {
        }

        private void SelectTradingMenuItem(MenuItemOption option)
        {
            // Any option without a case below does nothing.
            switch (option)
            {
                case MenuItemOption.ViewLinkedOrders:
                    ShowLinkedOrders();
                    break;

                case MenuItemOption.AddLinkedOrder:
                    AddLinkedOrder();
                    break;

                case MenuItemOption.Chart:
                    ViewModelService.NavigationService.ShowChart(MarketViewModel);
                    break;

                case MenuItemOption.CloseTrade:
                    Submit();
                    break;

                case MenuItemOption.MarketInfo:
                    ShowMarketInfo();
                    break;
            }
        }

        private void AddLinkedOrder()
        {
            string errorMessage;
            // The same market check runs again in SetLinkedOrders after the asynchronous load
            // finishes, so navigation uses the market state at that later point.
            if (IsMarketViewModelValid(TradingEntityType.LinkedOrder, out errorMessage))
            {
                TryLoadAsync(LoadLinkedOrders, TryGetLinkedOrders, SetLinkedOrders, "LoadingProgressMessage", SharedTextSource);
            }
            else
            {
                PublishErrorMessage(errorMessage);
            }
        }

        private bool TryGetLinkedOrders(out ILinkedOrdersCollection linkedOrders)
        {
            return ViewModelService.TradingService.TryGetLinkedOrders(_tradeId, out linkedOrders);
        }

        private ILinkedOrdersCollection LoadLinkedOrders()
        {
            return LoadModel(() => ViewModelService.TradingService.GetLinkedOrders(_tradeId));
        }

        private void SetLinkedOrders(ILinkedOrdersCollection linkedOrders)
        {
            string errorMessage;
            if (IsMarketViewModelValid(TradingEntityType.LinkedOrder, out errorMessage))
            {
                // Direction None leaves the direction open, and the trade's surrogate id ties the
                // new linked order to this trade.
                ShowViewModel<LinkedOrderBookingRequestViewModel>(new { marketId = MarketViewModel.Id, direction = TradeDirection.None, tradeSurrogateId = TradeViewModel.InstructionIdentifier.SurrogateId });
            }
            else
            {
                PublishErrorMessage(errorMessage);
            }
        }

        private void ShowMarketInfo()
        {
            ShowViewModel<MarketInfoViewModel>(new { marketId = MarketId, direction = TradeDirection.None });
        }

        private void ShowLinkedOrders()
        {
            ShowViewModel<LinkedOrdersViewModel>(new { tradeSurrogateId = TradeViewModel.InstructionIdentifier.SurrogateId });
        }

        /// <summary>
        /// MvvmCross passes navigation parameters to Init by name, so the caller must supply a
        /// value named tradeSurrogateId, as ShowViewModel does in this class for other view models.
        /// </summary>
        public void Init(long tradeSurrogateId)
        {
            _tradeId = new InstructionIdentifierDto(tradeSurrogateId);
        }

        protected override void AsyncLoad()
        {
            TryLoadAsync(LoadTradeModel, TryGetTradeModel, SetTradeModel, "ProgressMessage", null);
        }

        private ITradeModel LoadTradeModel()
        {
            return LoadModel(() => ViewModelService.TradingService.GetTradeModel(_tradeId));
        }

        private bool TryGetTradeModel(out ITradeModel tradeModel)
        {
            return ViewModelService.TradingService.TryGetTradeModel(_tradeId, out tradeModel);
        }

        private void SetTradeModel(ITradeModel tradeModel)
        {
            // A null result leaves the view and its subscriptions unchanged.
            if (tradeModel == null)
            {
                return;
            }

            // Nothing below runs unless the trade's market model is accepted, so TradeViewModel
            // stays null and the menu stays unset.
            if (TrySetMarketModel(tradeModel.MarketModel))
            {
                TradeModel = tradeModel;
                TradeViewModel = new TradeViewModel(TradeModel, ViewModelService.ClientService.Configuration.Currencies[TradeModel.Trade.CurrencyId], TextService);
                SubscribeTradeClosed();
                SubscribeTradeStatus();
                // The sign of the trade quantity gives the direction: -5 becomes Sell with
                // Quantity 5, +3 becomes Buy with Quantity 3, and 0 counts as Buy.
                var tradeQuantity = TradeViewModel.Quantity;
                MarketBuySellViewModel.Direction = tradeQuantity >= 0 ? TradeDirection.Buy : TradeDirection.Sell;
                // Locked so that only the size can change; SubmitClosingTrade relies on this
                // direction matching the trade.
                MarketBuySellViewModel.DirectionLocked = true;
                Quantity = System.Math.Abs(tradeQuantity);
                MarketViewModel.Market.SetBand(Quantity);
            }
        }

        private void SubscribeTradeStatus()
        {
            if (TradeViewModel != null)
            {
                TradeViewModel.StatusChanged += TradeViewModelOnStatusChanged;
            }
        }

        private void SubscribeTradeClosed()
        {
            if (TradeModel != null)
            {
                TradeModel.TradeClosed += TradeModelOnTradeClosed;
            }
        }
        
        public override void DoStop()
        {
            // Stopping detaches only the status handler; the trade-closed handler stays attached
            // until DoDispose.
            UnsubscribeTradeStatus();
            if (TradeViewModel != null)
            {
                TradeViewModel.OnStop();
            }
            base.DoStop();
        }

        private void UnsubscribeTradeStatus()
        {
            if (TradeViewModel != null)
            {
                TradeViewModel.StatusChanged -= TradeViewModelOnStatusChanged;
            }
        }

        private void UnsubscribeTradeClosed()
        {
            if (TradeModel != null)
            {
                TradeModel.TradeClosed -= TradeModelOnTradeClosed;
            }
        }

        protected override void DoDispose()
        {
            // The trade view model is disposed before the trade-closed handler is detached from
            // the trade model.
            if (TradeViewModel != null)
            {
                TradeViewModel.Dispose();
            }
            UnsubscribeTradeClosed();
            base.DoDispose();
        }
       
        protected override void CheckIsMarketViewModelValid()
        {
            base.CheckIsMarketViewModelValid();
            RaisePropertyChanged(() => TradeEditable);
        }

        private void TradeViewModelOnStatusChanged(object sender, System.EventArgs eventArgs)
        {
           
            UpdateTradeStatus();
        }

        private void UpdateTradeStatus()
        {
            // While the view is not displayed the menu is not rebuilt and no error is published.
            if (!IsDisplayed)
            {
                return;
            }

            // A missing or non-open trade leaves only the linked-orders view and publishes the
            // not-active error.
            if (TradeViewModel == null || TradeViewModel.Status != TradeStatus.Open)
            {
                TradingMenuItems = new List<MenuItem>() { MenuItem.GetMenuItem(MenuItemOption.ViewLinkedOrders, TextSource) };
                PublishErrorMessage(SharedTextSource.GetText("ErrorTradeNotActive"));
            }
            else
            {
                TradingMenuItems = new List<MenuItem>() { MenuItem.GetMenuItem(MenuItemOption.ViewLinkedOrders, TextSource), MenuItem.GetMenuItem(MenuItemOption.AddLinkedOrder, TextSource), MenuItem.GetMenuItem(MenuItemOption.MarketInfo, TextSource) };
                // The chart entry is added only when the client reports charts as available.
                if (ViewModelService.ClientService.ChartsAvailable)
                {
                    TradingMenuItems.Add(MenuItem.GetMenuItem(MenuItemOption.Chart, TextSource));
                }
            }

            RaisePropertyChanged(() => TradeEditable);
        }
        
        private void TradeModelOnTradeClosed(object sender, TradeClosedEventArgs tradeClosedEventArgs)
        {
            TradeClosed();
        }

        protected override void TradeClosed()
        {
            // Once a booking acknowledgement exists, the trade-closed event is not passed to the
            // base handling.
            if (BookingRequestAcknowledgement == null)
            {
                base.TradeClosed();
            }
        }

        public override void Submit()
        {
            // The progress dialogue is requested before the asynchronous submission starts.
            RequestShowProgressDialogue(TextSource.GetText("Closing"));
            SubmitBookingAsync(SubmitClosingTrade);
        }

        private BookingRequestAcknowledgementDto SubmitClosingTrade()
        {
            // The sign is reversed to offset the position: with direction Buy and Quantity 5 the
            // close quantity is -5, and with Sell and 5 it is +5. The current market price is sent
            // with it.
            var closeTradeQuantity = MarketBuySellViewModel.Direction == TradeDirection.Buy ? -Quantity : Quantity;
            return MarketViewModel.Market.CloseTrade(TradeModel.Trade, MarketViewModel.Market.Price, closeTradeQuantity);
        }

        protected override void UnsubscribeTradingEntityEventsBeforeBooking()
        {
            // Both handlers are detached so events raised while the booking is in flight do not
            // reach them; ResubscribeTradingEntityEventsAfterBookingError reattaches both if
            // booking fails.
            base.UnsubscribeTradingEntityEventsBeforeBooking();
            UnsubscribeTradeClosed();
            UnsubscribeTradeStatus();
        }

        protected override void ResubscribeTradingEntityEventsAfterBookingError()
        {
            SubscribeTradeStatus();
            SubscribeTradeClosed();
            base.ResubscribeTradingEntityEventsAfterBookingError();
        }

        protected override bool ValidateTradeTradingEntityTypeMarketViewModel(out string errorMessage)
        {
            // Fails only when the market allows neither trade booking nor linked orders; either
            // one alone is enough to pass.
            if (!MarketViewModel.CanBookTrade && !MarketViewModel.CanPlaceLinkedOrder)
            {
                errorMessage = SharedTextSource.GetText("ErrorMarketCannotBookTradeAndOrder");
                return false;
            }
            errorMessage = null;
            return true;
        }
    }
}
