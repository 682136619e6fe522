using System;
using System.Linq;
using System.Collections.Generic;
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Extensions;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;
using Swan.Public.Api.Trading.Client.v001.MarketLists;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.MarketList
{
    /// <summary>
    /// The streaming cache opens on the first read or the first handler added. It closes on
    /// Dispose, or when a remove leaves all three events without handlers. Public members serialise
    /// on _instanceLocker.
    /// </summary>
    internal abstract class MarketListSubscriptionBase
    {
        private LightstreamerItemCollectionCache<long, MarketSummaryDto> _marketsItemCollectionCache;
        private EventHandler<MarketListCollectionChangedEventArgs> _marketListCollectionChanged;
        private EventHandler<MarketSummaryChangedEventArgs> _marketChanged;
        private EventHandler<PriceSummaryChangedEventArgs> _priceChanged;
        private bool _isDisposed;

        protected readonly ISwanClientContext SwanClientContext;
        protected readonly ApiClientConfiguration Configuration;
        protected readonly IRestAuthenticationClient RestAuthenticationClient;
        protected readonly ILightstreamerManager LightstreamerManager;

        protected MarketListSubscriptionBase(
            ISwanClientContext swanClientContext,
            ApiClientConfiguration configuration,
            IRestAuthenticationClient restAuthenticationClient,
            ILightstreamerManager lightstreamerManager)
        {
            SwanClientContext = swanClientContext;
            Configuration = configuration;
            RestAuthenticationClient = restAuthenticationClient;
            LightstreamerManager = lightstreamerManager;
        }

        ~MarketListSubscriptionBase()
        {
        }

        public IEnumerable<MarketSummaryDto> Markets
        {
            get
            {
                return ApplyLocked(() =>
                {
                    EnsureSubscribed();
                    // The spread adjustment is written into each cached DTO as the sequence is
                    // enumerated. The items returned are the cache's own objects.
                    return _marketsItemCollectionCache.Items.Select(ApplySpreadWideining);
                });
            }
        }

        /// <summary>
        /// Changes the given DTO's price in place and returns the same instance. With no spread
        /// profile service, the adjustment is left as received.
        /// </summary>
        private MarketSummaryDto ApplySpreadWideining(MarketSummaryDto marketDto)
        {
            if (RestAuthenticationClient.SpreadProfileService != null)
            {
                marketDto.Price.SpreadAdjustment = RestAuthenticationClient.SpreadProfileService.GetSpreadAdjustmentForMarket(marketDto, 0);
            }

            return marketDto;
        }

        public MarketSummaryDto GetMarket(int id)
        {
            return ApplyLocked(() =>
            {
                EnsureSubscribed();

                MarketSummaryDto market;
                // The int id widens to the cache's long key.
                if (_marketsItemCollectionCache.TryGetItem(id, out market))
                {
                    return market;
                }

                // A missing id throws rather than returning null. A market read earlier may have
                // since left the list.
                throw new MarketNotFoundException("Market not found and may have been removed", id);
            });
        }

        public event EventHandler<MarketListCollectionChangedEventArgs> MarketListCollectionChanged
        {
            add
            {
                ApplyLocked(() =>
                {
                    EnsureSubscribed();
                    _marketListCollectionChanged += value;
                });
            }
            remove
            {
                // Removal does not check for disposal, so handlers can be detached after Dispose
                // without an exception.
                lock (_instanceLocker)
                {
                    _marketListCollectionChanged -= value;
                    CheckUnsubscribe();
                }
            }
        }

        private void OnMarketListCollectionChanged(MarketListCollectionChangedEventArgs eventArgs)
        {
            _marketListCollectionChanged?.Invoke(this, eventArgs);
        }

        public event EventHandler<MarketSummaryChangedEventArgs> MarketChanged
        {
            add
            {
                ApplyLocked(() =>
                {
                    EnsureSubscribed();
                    _marketChanged += value;
                });
            }
            remove
            {
                lock (_instanceLocker)
                {
                    _marketChanged -= value;
                    CheckUnsubscribe();
                }
            }
        }

        private void OnMarketChanged(MarketSummaryChangedEventArgs eventArgs)
        {
            _marketChanged?.Invoke(this, eventArgs);
        }

        public event EventHandler<PriceSummaryChangedEventArgs> PriceChanged
        {
            add
            {
                ApplyLocked(() =>
                {
                    EnsureSubscribed();
                    _priceChanged += value;
                });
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

        private void EnsureSubscribed()
        {
            if (_marketsItemCollectionCache == null)
            {
                _marketsItemCollectionCache = GetMarketsItemCollectionCache();
                // The handler is attached once per cache instance. EnsureUnsubscribed detaches it
                // before disposing, so a recreated cache gets exactly one handler.
                _marketsItemCollectionCache.CollectionChanged += OnMarketsCollectionChanged;
            }
        }

        private void OnMarketsCollectionChanged(object sender, ItemCollectionChangedEventArgs<MarketSummaryDto> eventArgs)
        {
            var market = eventArgs.Item;
            market = ApplySpreadWideining(market);

            // An update equal to the previous item apart from child objects, such as the price, is
            // reported as PriceChanged. A change to the market's own fields raises MarketChanged
            // instead.
            if (eventArgs.Action == ItemCollectionAction.Update)
            {
                if (!eventArgs.Item.EqualsExcludingChildren(eventArgs.PreviousItem))
                {
                    var marketEventArgs = new MarketSummaryChangedEventArgs(market);
                    OnMarketChanged(marketEventArgs);
                }
                else
                {
                    var priceEventArgs = new PriceSummaryChangedEventArgs(market);
                    OnPriceChanged(priceEventArgs);
                }
            }
            else
            {
                // Any action other than an update becomes a list-level change carrying the
                // affected market.
                var action = eventArgs.Action.ToCollectionAction();
                var marketListEventArgs = new MarketListCollectionChangedEventArgs(market, action);
                OnMarketListCollectionChanged(marketListEventArgs);
            }
        }

        private void OnPriceChanged(PriceSummaryChangedEventArgs eventArgs)
        {
            _priceChanged?.Invoke(this, eventArgs);
        }

        private void CheckUnsubscribe()
        {
            // The cache is released only when all three events have no handlers. A later read or
            // GetMarket call recreates it through EnsureSubscribed.
            if (_marketListCollectionChanged == null && _marketChanged == null && _priceChanged == null)
            {
                EnsureUnsubscribed();
            }
        }

        private void EnsureUnsubscribed()
        {
            if (_marketsItemCollectionCache != null)
            {
                _marketsItemCollectionCache.CollectionChanged -= OnMarketsCollectionChanged;
                _marketsItemCollectionCache.Dispose();
                _marketsItemCollectionCache = null;
            }
        }

        public void Dispose()
        {
            lock (_instanceLocker)
            {
                // Repeat calls do nothing.
                if (_isDisposed)
                    return;

                EnsureUnsubscribed();

                _isDisposed = true;
            }
        }

        protected abstract LightstreamerItemCollectionCache<long, MarketSummaryDto> GetMarketsItemCollectionCache();

        private readonly object _instanceLocker = new object();
        private void ApplyLocked(Action action)
        {
            lock (_instanceLocker)
            {
                // After Dispose, every read and every handler add throws ObjectDisposedException.
                if (_isDisposed)
                {
                    throw new ObjectDisposedException("Subscription has been disposed");
                }

                action();
            }
        }

        private TR ApplyLocked<TR>(Func<TR> func)
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    throw new ObjectDisposedException("Subscription has been disposed");
                }

                return func();
            }
        }
    }
}
