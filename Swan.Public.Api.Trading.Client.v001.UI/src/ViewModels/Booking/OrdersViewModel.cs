/*
 * Shows the open orders as a live list. Starting the view model loads the open-orders collection
 * asynchronously through the trading service, hands it to the base list and subscribes to its
 * change events. Stopping it removes those subscriptions.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    using System;
    using Swan.Public.Api.Trading.Client.v001.UI.Services;
    using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
    using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
    using Swan.Public.Api.Trading.Client.v001.Orders;

    public class OrdersViewModel : OrdersListViewModel
    {
        private IOrdersCollection _ordersCollection;

        public OrdersViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }

        public override void DoStart()
        {
            base.DoStart();
            AsyncLoad();
        }

        public override void DoStop()
        {
            // The field stays null until a load has delivered a collection, so stopping before
            // that skips unsubscribing; the reference is kept after the stop.
            if (_ordersCollection != null)
            {
                _ordersCollection.ValueChanged -= OrdersCollectionOnValueChanged;
                _ordersCollection.CollectionChanged -= OrdersCollectionOnCollectionChanged;
            }
            base.DoStop();
        }

        protected virtual void AsyncLoad()
        {
            // Passes this class's lookup, fetch and setter methods to the shared loader rather
            // than reading the trading service here.
            this.TryLoadAsync(LoadOpenOrders, TryGetOpenOrders, SetOpenOrders, "ProgressMessage", null, true, null);
        }

        protected Boolean TryGetOpenOrders(out IOrdersCollection openOrders)
        {
            // Returns the service's answer unchanged, with the collection in the out parameter.
            return ViewModelService.TradingService.TryGetOpenOrders(out openOrders);
        }

        protected IOrdersCollection LoadOpenOrders()
        {
            // The service call is wrapped in LoadModel rather than made directly.
            return this.LoadModel(() =>
            {
                return ViewModelService.TradingService.GetOpenOrders();
            }, true);
        }

        private void SetOpenOrders(IOrdersCollection openOrders)
        {
            // No content? Do nothing
            if (openOrders == null)
                return;

            // The loaded collection is used, so handlers attach to that instance. Subscriptions
            // come after SetCollection so no change arrives before the list holds the collection.
            // A second call without DoStop attaches the handlers twice.
            _ordersCollection = openOrders;
            SetCollection(_ordersCollection);           
            _ordersCollection.CollectionChanged += OrdersCollectionOnCollectionChanged;
            _ordersCollection.ValueChanged += OrdersCollectionOnValueChanged;
        }
    }
}
