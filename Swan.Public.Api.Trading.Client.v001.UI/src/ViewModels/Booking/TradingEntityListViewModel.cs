/*
 * Generic base for lists of trading entities shown as view models keyed by entity key.
 * SetCollection builds a complete keyed collection from a service collection and assigns it in one
 * step. After that, OnCollectionChanged and OnValueChanged apply single adds, updates and removes
 * under one lock, reusing existing row view models through Update. IsMarketModelValid checks a
 * market against the kind of entity being traded or edited. When it refuses, it publishes a
 * localized error.
 */
using System.ComponentModel;
using System.Collections.Generic;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Client.v001.UI.Utilities;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public abstract class TradingEntityListViewModel<TKey, TValue, TViewModel, TCollectionChangedEventArgs, TValueChangedEventArgs> : AsyncClientServiceViewModel
        where TViewModel : IUpdatableViewModel<TValue>
    {
        /// <summary>
        /// Turns an entity value into its row view model, both when the full collection is built
        /// and when a new key arrives.
        /// </summary>
        protected abstract TViewModel CreateViewModel(TValue value);

        private DictionaryBackedObservableCollection<TKey, TViewModel> _entities;
        public DictionaryBackedObservableCollection<TKey, TViewModel> Entities
        {
            get { return _entities; }
            set
            {
                // Assigning the same instance raises no notification.
                if (Equals(value, _entities)) return;
                _entities = value;
                RaisePropertyChanged(() => Entities);
            }
        }

        /// <summary>
        /// Serializes the add, update and remove paths so two change events cannot modify Entities
        /// at the same time.
        /// </summary>
        private readonly object _instanceLocker = new object();

        protected TradingEntityListViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }

        protected virtual void SetCollection(ITradingEntityCollection<TKey, TValue, TCollectionChangedEventArgs, TValueChangedEventArgs> collection)
        {
            // The new collection is filled before being assigned, so Entities changes once instead
            // of once per item.
            var newCollection = new DictionaryBackedObservableCollection<TKey, TViewModel>();
            foreach (var keyValuePair in collection.Collection)
            {
                newCollection.Add(keyValuePair.Key, CreateViewModel(keyValuePair.Value));
            }
            Entities = newCollection;
        }

        protected void OnCollectionChanged(TKey key, TValue value, CollectionAction action)
        {
            lock (_instanceLocker)
            {
                // Add with an existing key updates that row instead of duplicating it. Remove of
                // an unknown key is ignored. Any other action throws InvalidEnumArgumentException.
                switch (action)
                {
                    case CollectionAction.Add:
                        AddOrUpdateCollection(key, value);
                        break;
                    case CollectionAction.Remove:
                        if (Entities.ContainsKey(key)) Entities.Remove(key);
                        break;
                    default:
                        throw new InvalidEnumArgumentException();
                }
                // Raised after every event even though the same collection instance is kept.
                RaisePropertyChanged(() => Entities);
            };
        }

        private void AddOrUpdateCollection(TKey key, TValue value)
        {
            if (Entities.ContainsKey(key))
            {
                // The existing view model is updated in place, so the row object keeps its
                // identity.
                Entities[key].Update(value);
            }
            else
            {
                Entities.Add(key, CreateViewModel(value));
            }
        }

        /// <summary>
        /// A value change for a key not yet listed adds a new row rather than being dropped.
        /// </summary>
        protected void OnValueChanged(TKey key, TValue value)
        {
            lock (_instanceLocker)
            {
                AddOrUpdateCollection(key, value);
            }
        }

        protected bool IsMarketModelValid(IMarketModel marketModel, TradingEntityType forType)
        {
            // A missing model or market fails without publishing any message.
            if (marketModel == null || marketModel.Market == null)
            {
                return false;
            }

            var market = marketModel.Market;

            string errorMessage = null;
            // Each entity type first checks a market capability, then a second condition. For
            // trades the second check is FinishedTrading status; for the others it is an account
            // permission. Example: a MarketOrder on a market with CanBookTrade false and
            // CanPlaceLinkedOrder true passes the first check and goes on to AccountCanTrade.
            if (forType == TradingEntityType.Trade)
            {
                //dealing
                if (!market.TradeViaApi)
                {
                    errorMessage = SharedTextSource.GetText("ErrorMarketCannotTradeViaApi");
                }
                else if (market.MarketStatus == Model.v001.MarketStatus.FinishedTrading)
                {
                    errorMessage = SharedTextSource.GetText("ErrorMarketFinishedTrading");
                }
            }
            else if (forType == TradingEntityType.MarketOrder)
            {
                if (!market.CanBookTrade && !market.CanPlaceLinkedOrder)
                {
                    errorMessage = SharedTextSource.GetText("ErrorMarketCannotBookTradeAndOrder");
                }
                else if (!ViewModelService.ClientService.AccountCanTrade)
                {
                    errorMessage = SharedTextSource.GetText("AccountCannotTrade");
                }
            }
            else if (forType == TradingEntityType.Order)
            {
                if (!market.CanPlaceOrder)
                {
                    errorMessage = SharedTextSource.GetText("ErrorMarketCannotPlaceOrder");
                }
                else if (!ViewModelService.ClientService.AccountCanPlaceOrder)
                {
                    errorMessage = SharedTextSource.GetText("AccountCannotPlaceOrder");
                }
            }
            else if (forType == TradingEntityType.LinkedOrder)
            {
                // Linked orders check CanPlaceLinkedOrder but reuse the plain order error texts.
                if (!market.CanPlaceLinkedOrder)
                {
                    errorMessage = SharedTextSource.GetText("ErrorMarketCannotPlaceOrder");
                }
                else if (!ViewModelService.ClientService.AccountCanPlaceOrder)
                {
                    errorMessage = SharedTextSource.GetText("AccountCannotPlaceOrder");
                }
            }

            // An entity type that matches no branch leaves the message null and is reported valid.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                PublishErrorMessage(errorMessage);
                return false;
            }

            return true;
        }
    }
}
