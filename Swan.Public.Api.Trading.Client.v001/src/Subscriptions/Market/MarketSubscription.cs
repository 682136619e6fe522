using System;
using System.Linq;
using JetBrains.Annotations;
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.MarketOrders;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.Market
{
    /// <summary>
    /// Holds one streamed market for client code. The stream is opened on first use and closed once
    /// no market, price or removal handlers remain.
    /// </summary>
    internal class MarketSubscription : IMarketSubscription
    {
        [NotNull]
        readonly ISwanClientContext _swanClientContext;
        [NotNull]
        readonly ApiClientConfiguration _configuration;
        [NotNull]
        readonly IRestAuthenticationClient _restAuthenticationClient;
        [NotNull]
        readonly ILightstreamerManager _lightstreamerManager;
        [NotNull]
        readonly ISubscriptionCache _subscriptionCache;
        readonly int _marketId;
        MarketLightstreamerItemCollectionCache _marketItemCollectionCache;
        decimal _quantity;
        bool _isDisposed;
        MarketClient _marketClient;
        readonly object _instanceLocker = new object();

        public MarketSubscription(
            [NotNull] ISwanClientContext swanClientContext,
            [NotNull] ApiClientConfiguration configuration,
            [NotNull] IRestAuthenticationClient restAuthenticationClient,
            [NotNull] ILightstreamerManager lightstreamerManager,
            [NotNull] ISubscriptionCache subscriptionCache,
            int marketId)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _lightstreamerManager = lightstreamerManager;
            _subscriptionCache = subscriptionCache;
            _marketId = marketId;

            // Spreads are computed for a quantity of zero until SetBand sets one.
            _quantity = 0;
        }

        ~MarketSubscription()
        {
        }

        public object Key
        {
            get { return _marketId; }
        }

        public IMarket Market
        {
            get
            {
                MarketDto marketDto;
                decimal spreadAdjustment;

                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Subscription has been disposed");
                    }

                    // The client is built once and reused until the market is removed or the
                    // setter replaces it.
                    if (_marketClient == null)
                    {
                        EnsureSubscribed();

                        if (_marketItemCollectionCache.TryGetItem(_marketId, out marketDto))
                        {
                            spreadAdjustment = GetSpreadAdjustment(marketDto, _quantity);
                            _marketClient = new MarketClient(
                                _swanClientContext,
                                marketDto,
                                _configuration,
                                _restAuthenticationClient,
                                _subscriptionCache,
                                this);
                            _marketClient.Price.SpreadAdjustment = spreadAdjustment;
                        }
                        else
                        {
                            throw GetMarketNotFoundException();
                        }
                    }

                    return _marketClient;
                }
            }

            set
            {
                lock (_instanceLocker)
                {
                    // A value that is not a MarketClient clears the field, and the next get
                    // rebuilds the client from the cache.
                    _marketClient = value as MarketClient;
                }
            }
        }

        MarketNotFoundException GetMarketNotFoundException()
        {
            return new MarketNotFoundException("Market not found. It has probably been removed", _marketId);
        }

        decimal GetSpreadAdjustment(MarketDto marketDto, decimal quantity)
        {
            // Without a spread profile service the adjustment is always zero.
            return _restAuthenticationClient.SpreadProfileService == null ?
                0m :
                _restAuthenticationClient.SpreadProfileService.GetSpreadAdjustmentForMarket(marketDto, quantity);
        }

        public void SetBand(decimal? quantity)
        {
            MarketDto marketDto;
            decimal spreadAdjustment;
            PriceChangedEventArgs eventArgs;

            lock (_instanceLocker)
            {
                // A null quantity or an unchanged one does nothing and raises no event. With the
                // starting value 0, SetBand(0) is a no-op and SetBand(5) recomputes the spread.
                if (quantity != null && quantity.Value != _quantity)
                {
                    _quantity = quantity.Value;

                    // If the market is absent from the cache, the new quantity is still kept and
                    // is applied on the next streamed update.
                    if (_marketItemCollectionCache != null && _marketItemCollectionCache.TryGetItem(_marketId, out marketDto))
                    {
                        spreadAdjustment = GetSpreadAdjustment(marketDto, _quantity);

                        if (_marketClient != null)
                        {
                            _marketClient.Price.SpreadAdjustment = spreadAdjustment;
                        }

                        // The cached DTO is adjusted too, so PriceChanged handlers see the spread
                        // for the new quantity.
                        marketDto.Price.SpreadAdjustment = spreadAdjustment;

                        eventArgs = new PriceChangedEventArgs(marketDto);
                        OnPriceChanged(eventArgs);
                    }
                }
            }
        }

        event EventHandler<MarketChangedEventArgs> _marketChanged;
        public event EventHandler<MarketChangedEventArgs> MarketChanged
        {
            add
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Subscription has been disposed");
                    }

                    // This runs before the handler is attached, so if the market is not found the
                    // exception leaves the handler list unchanged.
                    EnsureSubscribed();

                    _marketChanged += value;
                }
            }

            remove
            {
                lock (_instanceLocker)
                {
                    _marketChanged -= value;
                    // Removing the last handler across all three events disposes the cache. The
                    // next add subscribes again.
                    CheckUnsubscribe();
                }
            }
        }

        public void OnMarketChanged([NotNull] MarketChangedEventArgs eventArgs)
        {
            lock (_instanceLocker)
            {
                // Handlers run inside the lock. Calls into this subscription from other threads
                // wait until the handlers return.
                if (_marketChanged != null)
                {
                    _marketChanged(this, eventArgs);
                }
            }
        }

        public event EventHandler<MarketRemovedEventArgs> _marketRemoved;
        public event EventHandler<MarketRemovedEventArgs> MarketRemoved
        {
            add
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Subscription has been disposed");
                    }

                    EnsureSubscribed();

                    _marketRemoved += value;
                }
            }

            remove
            {
                lock (_instanceLocker)
                {
                    _marketRemoved -= value;
                    CheckUnsubscribe();
                }
            }
        }

        public void OnMarketRemoved([NotNull] MarketRemovedEventArgs eventArgs)
        {
            lock (_instanceLocker)
            {
                // The client is cleared before handlers run, so a handler that reads Market gets a
                // client rebuilt from the cache or a MarketNotFoundException.
                _marketClient = null;

                if (_marketRemoved != null)
                {
                    _marketRemoved(this, eventArgs);
                }
            }
        }

        event EventHandler<PriceChangedEventArgs> _priceChanged;
        public event EventHandler<PriceChangedEventArgs> PriceChanged
        {
            add
            {
                lock (_instanceLocker)
                {
                    if (_isDisposed)
                    {
                        throw new ObjectDisposedException("Subscription has been disposed");
                    }

                    EnsureSubscribed();

                    _priceChanged += value;
                }
            }

            remove
            {
                lock (_instanceLocker)
                {
                    _priceChanged -= value;
                    CheckUnsubscribe();
                }
            }
        }

        public void OnPriceChanged([NotNull] PriceChangedEventArgs eventArgs)
        {
            lock (_instanceLocker)
            {
                if (_priceChanged != null)
                {
                    _priceChanged(this, eventArgs);
                }
            }
        }

        /// <summary>
        /// The response events are raised without the lock and do not depend on the stream or on
        /// disposal.
        /// </summary>
        public event EventHandler<MarketOrderBookingResponseEventArgs> MarketOrderBookingResponseReceived;

        public void OnMarketOrderBookingResponseReceived([NotNull] MarketOrderBookingResponseEventArgs eventArgs)
        {
            if (MarketOrderBookingResponseReceived != null)
            {
                MarketOrderBookingResponseReceived(this, eventArgs);
            }
        }

        public event EventHandler<TradeBookingResponseEventArgs> TradeBookingResponseReceived;

        public void OnTradeBookingResponseReceived([NotNull] TradeBookingResponseEventArgs eventArgs)
        {
            if (TradeBookingResponseReceived != null)
            {
                TradeBookingResponseReceived(this, eventArgs);
            }
        }

        public event EventHandler<OrderBookingResponseEventArgs> OrderBookingResponseReceived;

        public void OnOrderBookingResponseReceived([NotNull] OrderBookingResponseEventArgs eventArgs)
        {
            if (OrderBookingResponseReceived != null)
            {
                OrderBookingResponseReceived(this, eventArgs);
            }
        }

        public event EventHandler<OrderEditingResponseEventArgs> OrderEditingResponseReceived;

        public void OnOrderEditingResponseReceived([NotNull] OrderEditingResponseEventArgs eventArgs)
        {
            if (OrderEditingResponseReceived != null)
            {
                OrderEditingResponseReceived(this, eventArgs);
            }
        }

        public event EventHandler<OrderCancellingResponseEventArgs> OrderCancellingResponseReceived;

        public void OnOrderCancellingResponseReceived([NotNull] OrderCancellingResponseEventArgs eventArgs)
        {
            if (OrderCancellingResponseReceived != null)
            {
                OrderCancellingResponseReceived(this, eventArgs);
            }
        }

        void EnsureSubscribed()
        {
            // A non-null cache means the stream is already open, so repeated calls do nothing.
            if (_marketItemCollectionCache != null)
            {
                return;
            }

            // For market 42 this gives "{BaseUri}/42".
            var uri = new Uri(
                $"{_configuration.MarketsClientConfiguration.BaseUri}/{_marketId}");

            var newCache = new MarketLightstreamerItemCollectionCache(_swanClientContext, _restAuthenticationClient,
                _lightstreamerManager, uri, _marketId,
                _configuration.ClientSettings.IndividualMaxItemUpdatesPerSecond);

            if (!newCache.Items.Any())
            {
                newCache.Dispose();
                throw GetMarketNotFoundException();
            }

            // The cache is stored only after the item check passes, so a market that is not found
            // leaves the field null and the next call tries again.
            _marketItemCollectionCache = newCache;

            _marketItemCollectionCache.CollectionChanged += OnCollectionChanged;
        }

        /// <summary>
        /// Only Update and Remove actions are handled. Other actions are ignored.
        /// </summary>
        void OnCollectionChanged(object sender, ItemCollectionChangedEventArgs<MarketDto> eventArgs)
        {
            if (eventArgs.Action == ItemCollectionAction.Update)
            {
                HandleCollectionItemUpdate(eventArgs);
            }

            else if (eventArgs.Action == ItemCollectionAction.Remove)
            {
                // Both paths run the update step first, so MarketRemoved handlers get a DTO whose
                // spread adjustment matches the current quantity.
                HandleCollectionItemUpdate(eventArgs); //For some reason, Lightstreamer injects rogue updates after a remove - handling otherwise would cause exceptions when handling CU!=0 and PS!=1
                HandleCollectionItemRemoval(eventArgs);
            }
        }

        void HandleCollectionItemUpdate(ItemCollectionChangedEventArgs<MarketDto> eventArgs)
        {
            var marketDto = eventArgs.Item;
            decimal spreadAdjustment = GetSpreadAdjustment(marketDto, _quantity);

            if (_marketClient != null)
            {
                // The spread adjustment is set after Update so that it applies to whatever state
                // Update leaves behind.
                _marketClient.Update(marketDto);
                _marketClient.Price.SpreadAdjustment = spreadAdjustment;
            }

            marketDto.Price.SpreadAdjustment = spreadAdjustment;

            // If the market's own fields are unchanged from the previous item, the difference lies
            // only in child data and is reported as PriceChanged instead of MarketChanged.
            if (!eventArgs.Item.EqualsExcludingChildren(eventArgs.PreviousItem))
            {
                var args = new MarketChangedEventArgs(marketDto);
                OnMarketChanged(args);
            }
            else
            {
                var args = new PriceChangedEventArgs(marketDto);
                OnPriceChanged(args);
            }
        }

        void HandleCollectionItemRemoval(ItemCollectionChangedEventArgs<MarketDto> eventArgs)
        {
            var marketDto = eventArgs.Item;

            var args = new MarketRemovedEventArgs(marketDto);
            OnMarketRemoved(args);
        }

        void CheckUnsubscribe()
        {
            // Only these three events keep the stream open. Handlers on the booking-response
            // events do not hold the subscription.
            if (_marketChanged == null && _marketRemoved == null && _priceChanged == null)
            {
                EnsureUnsubscribed();
            }
        }

        void EnsureUnsubscribed()
        {
            if (_marketItemCollectionCache != null)
            {
                _marketItemCollectionCache.CollectionChanged -= OnCollectionChanged;
                _marketItemCollectionCache.Dispose();
                _marketItemCollectionCache = null;
            }
        }

        public void Dispose()
        {
            lock (_instanceLocker)
            {
                // Dispose can be called more than once. Afterwards, adding a handler throws, but
                // removing one still works.
                if (_isDisposed)
                {
                    return;
                }

                EnsureUnsubscribed();

                _isDisposed = true;
            }
        }
    }
}
