/*
 * Base for order lists that keeps rows in step with order-collection events and opens an editor
 * when an order is picked. SelectOrderCommand calls SelectOrder, which rejects orders awaiting
 * approval and then hands TryLoadAsync a loader, a try-get and SetOrderModel. SetOrderModel checks
 * the market and navigates. Each step branches on whether the order has a linked trade identifier.
 * Orders with one use the linked-order service calls and editor, and the rest use the plain order
 * calls and editor.
 */
using System.Windows.Input;
using Cirrious.MvvmCross.ViewModels;
using Swan.Public.Api.Trading.Client.v001.EditableModel.Booking;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Orders;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public abstract class OrdersListViewModel : TradingEntityListViewModel<InstructionIdentifierDto, OrderDto, OrderViewModel, OrdersCollectionChangedEventArgs, OrderChangedEventArgs>
    {
        public string EmptyListText
        {
            get
            {
                // Checks the runtime type, so the LinkedOrdersViewModel subclass shows its own
                // empty-list text.
                if (this is LinkedOrdersViewModel)
                {
                    return SharedTextSource.GetText("NoLinkedOrders");
                }
                return SharedTextSource.GetText("NoOrders");
            }
        }

        protected OrdersListViewModel(IViewModelService viewModelService) : base(viewModelService)
        {
        }

        protected override OrderViewModel CreateViewModel(OrderDto value)
        {
            // The row's currency is looked up by the order's CurrencyId in the configured
            // currencies each time a row is created.
            return new OrderViewModel(value, ViewModelService.ClientService.Configuration.Currencies[value.CurrencyId], TextService);
        }

        protected void OrdersCollectionOnCollectionChanged(object sender, OrdersCollectionChangedEventArgs ordersCollectionChangedEventArgs)
        {
            // Rows are keyed by instruction identifier, so an add event for an identifier already
            // listed updates that row in place.
            var dto = ordersCollectionChangedEventArgs.Order;
            OnCollectionChanged(dto.InstructionIdentifier, dto, ordersCollectionChangedEventArgs.Action);
        }

        protected virtual void OrdersCollectionOnValueChanged(object sender, OrderChangedEventArgs orderChangedEventArgs)
        {
            var dto = orderChangedEventArgs.Order;
            OnValueChanged(dto.InstructionIdentifier, dto);
        }

        public void SelectOrder(OrderViewModel orderViewModel)
        {
            //cannot edit an order awaiting approval 
            if (orderViewModel.Status == OrderStatus.AwaitingApproval)
            {
                PublishErrorMessage(SharedTextSource.GetText("ErrorOrderAwaitingApproval"));
                return;
            }

            // TryLoadAsync receives a loader, a try-get delegate wrapping TryGetOrderModel,
            // SetOrderModel to receive the model, and the key of the progress message text.
            TryLoadAsync(() => LoadOrderModel(orderViewModel), (out IOrderModel orderModel) => TryGetOrderModel(orderViewModel, out orderModel), SetOrderModel, "LoadingOrderProgressMessage", SharedTextSource);
        }

        /// <summary>
        /// The linked-order lookup needs both the trade's and the order's identifiers, while a
        /// plain order needs only its own.
        /// </summary>
        protected virtual bool TryGetOrderModel(OrderViewModel orderViewModel, out IOrderModel orderModel)
        {
            if (orderViewModel.LinkedTradeInstructionIdentifier == null)
            {
                return ViewModelService.TradingService.TryGetOrderModel(orderViewModel.InstructionIdentifier, out orderModel);
            }
            return ViewModelService.TradingService.TryGetLinkedOrderModel(orderViewModel.LinkedTradeInstructionIdentifier, orderViewModel.InstructionIdentifier, out orderModel);
        }


        /// <summary>
        /// Uses the same branch as TryGetOrderModel, but fetches through LoadModel; subclasses that
        /// override one should keep the two in agreement.
        /// </summary>
        protected virtual IOrderModel LoadOrderModel(OrderViewModel orderViewModel)
        {
            if (orderViewModel.LinkedTradeInstructionIdentifier == null)
            {
                return LoadModel(() => ViewModelService.TradingService.GetOrderModel(orderViewModel.InstructionIdentifier));
            }
            return LoadModel(() => ViewModelService.TradingService.GetLinkedOrderModel(orderViewModel.LinkedTradeInstructionIdentifier, orderViewModel.InstructionIdentifier));
        }

        private void SetOrderModel(IOrderModel orderModel)
        {
            // A null model stops here without an error message.
            if (orderModel == null) return;
            // Orders that have a linked trade are checked and edited as linked orders; the rest
            // are checked as standalone orders.
            var tradingEntityType = orderModel.Order.LinkedTradeInstructionIdentifier == null ? TradingEntityType.Order : TradingEntityType.LinkedOrder;
            // When the market refuses, IsMarketModelValid has already published the reason, so
            // this just stops.
            if (!IsMarketModelValid(orderModel.MarketModel, tradingEntityType)) return;

            var marketId = orderModel.MarketModel.Market.Id;
            var surrogateId = orderModel.Order.InstructionIdentifier.SurrogateId;
            if (orderModel.Order.LinkedTradeInstructionIdentifier == null)
            {
                // The editors get ids rather than the model: the market id and surrogate ids.
                // Direction is always None here.
                ShowViewModel<EditOrderViewModel>(new { marketId, direction = TradeDirection.None, orderSurrogateId = surrogateId });
                return;
            }

            // A linked order additionally needs the surrogate id of its trade so the editor can
            // find both.
            ShowViewModel<EditLinkedOrderViewModel>(new
            {
                marketId,
                direction = TradeDirection.None,
                tradeSurrogateId = orderModel.Order.LinkedTradeInstructionIdentifier.SurrogateId,
                orderSurrogateId = surrogateId
            });
        }

        public ICommand SelectOrderCommand
        {
            get { return ViewModelService.CreateSessionCommand<OrderViewModel>(SelectOrder); }
        }
    }
}
