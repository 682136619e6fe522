/*
 * Lists the orders linked to one trade. Init stores the trade id. Each DoStart either takes the
 * collection the trading service already holds or loads it in the background, then binds it as the
 * list and subscribes to its change events. DoStop detaches those change events so that the next
 * start can attach them again. The market-removed and trade-closed handlers stay attached across
 * stop and start and are removed only in DoDispose.
 */
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Model.v001.Booking;

// ReSharper disable once CheckNamespace
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public class LinkedOrdersViewModel : OrdersListViewModel
    {
        private InstructionIdentifierDto _tradeId;
        private ILinkedOrdersCollection _linkedOrdersCollection;

        /// <summary>
        /// Subscribes to MarketRemoved and TradeClosed only when a new instance is assigned.
        /// Because of this, restarting with the same collection does not add duplicate handlers,
        /// and those two handlers are detached only on dispose.
        /// </summary>
        private ILinkedOrdersCollection LinkedOrdersCollection
        {
            get { return _linkedOrdersCollection; }
            set
            {
                if (ReferenceEquals(_linkedOrdersCollection, value))
                    return;

                _linkedOrdersCollection = value;

                if (_linkedOrdersCollection != null)
                {
                    _linkedOrdersCollection.MarketModel.MarketRemoved += MarketModelOnMarketRemoved;
                    _linkedOrdersCollection.TradeModel.TradeClosed += TradeModelOnTradeClosed;
                }
            }
        }

        public LinkedOrdersViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }

        /// <summary>
        /// Must run before DoStart, which passes _tradeId to the trading service.
        /// </summary>
        public void Init(long tradeSurrogateId)
        {
            _tradeId = new InstructionIdentifierDto(tradeSurrogateId);
        }

        public override void DoStart()
        {
            base.DoStart();

            ILinkedOrdersCollection linkedOrders;
            // A cached collection is applied at once. Otherwise the load runs in the background
            // and SetLinkedOrders receives its result.
            if (ViewModelService.TradingService.TryGetLinkedOrders(_tradeId, out linkedOrders))
            {
                SetLinkedOrders(linkedOrders);
            }
            else
            {
                RunAsyncLoadTask(LoadLinkedOrders, SetLinkedOrders);
            }
        }

        private ILinkedOrdersCollection LoadLinkedOrders()
        {
            return LoadModel(() => ViewModelService.TradingService.GetLinkedOrders(_tradeId));
        }

        /// <summary>
        /// A null result leaves the previous collection and subscriptions unchanged.
        /// </summary>
        private void SetLinkedOrders(ILinkedOrdersCollection linkedOrders)
        {
            if (linkedOrders == null)
                return;

            LinkedOrdersCollection = linkedOrders;

            SetCollection(LinkedOrdersCollection);

            // These handlers are attached on every start and detached in DoStop, which keeps them
            // to one each across stop/start cycles.
            LinkedOrdersCollection.CollectionChanged += OrdersCollectionOnCollectionChanged;
            LinkedOrdersCollection.ValueChanged += OrdersCollectionOnValueChanged;
        }

        public override void DoStop()
        {
            if (LinkedOrdersCollection != null)
            {
                LinkedOrdersCollection.ValueChanged -= OrdersCollectionOnValueChanged;
                LinkedOrdersCollection.CollectionChanged -= OrdersCollectionOnCollectionChanged;
            }

            base.DoStop();
        }

        protected override void DoDispose()
        {
            // Each model is null-checked before its handler is detached, because either model may
            // be missing.
            if (LinkedOrdersCollection != null)
            {
                if (LinkedOrdersCollection.TradeModel != null)
                    LinkedOrdersCollection.TradeModel.TradeClosed -= TradeModelOnTradeClosed;

                if (LinkedOrdersCollection.MarketModel != null)
                    LinkedOrdersCollection.MarketModel.MarketRemoved -= MarketModelOnMarketRemoved;
            }

            base.DoDispose();
        }

        private void MarketModelOnMarketRemoved(object sender, MarketRemovedEventArgs marketRemovedEventArgs)
        {
            MarketRemoved();
        }

        private void TradeModelOnTradeClosed(object sender, TradeClosedEventArgs tradeClosedEventArgs)
        {
            TradeClosed();
        }
    }
}
