using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Swan.Api.Client.Exceptions;
using Swan.Api.Model;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.Market;
using Swan.Public.Api.Trading.Client.v001.Subscriptions.MarketList;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.MarketLists
{
    /// <summary>
    /// Wraps a market list DTO with live data. Children are wrapped recursively at construction,
    /// and the list subscription is taken lazily on first enumeration or when a handler is
    /// attached.
    /// </summary>
    internal class MarketListClient : MarketListDto, IMarketList
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ISubscriptionCache _subscriptionCache;
        private readonly List<IMarketList> _children;

        private readonly object _instanceLocker = new object();
        private bool _isDisposed;

        internal MarketListClient(ISwanClientContext swanClientContext, MarketListDto marketList, ApiClientConfiguration configuration, IRestAuthenticationClient restAuthenticationClient, ISubscriptionCache subscriptionCache)
            : base(marketList)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _subscriptionCache = subscriptionCache;

            var children = marketList.Children;
            // A null or empty Children gives an empty list, never null.
            if (children == null || !children.Any())
            {
                _children = new List<IMarketList>();
            }
            else
            {
                // Every child gets the same context, configuration and subscription cache as its
                // parent.
                _children = children.Select(c => (IMarketList)new MarketListClient(swanClientContext, c, configuration, restAuthenticationClient, subscriptionCache)).ToList();
            }
        }

        ~MarketListClient()
        {
        }

        /// <summary>
        /// The first call takes the list subscription from the cache.
        /// </summary>
        public IEnumerator<MarketSummaryDto> GetEnumerator()
        {
            // Enumerate all Markets
            return MarketListSubscription.Markets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerable<IMarketList> Children
        {
            get
            {
                return _children;
            }
        }

        public IMarket GetMarket(int id)
        {
            try
            {
                // Looked up in the shared cache by market id, then read while holding the
                // subscription's lock.
                var marketSubscription = _subscriptionCache.GetSubscription<IMarketSubscription>(id);
                lock (marketSubscription)
                {
                    IMarket market = marketSubscription.Market;
                    return market;
                }
            }
            catch (ClientException ex)
            {
                // Only a 404 becomes MarketNotFoundException. Any other client error is rethrown
                // unchanged.
                if (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
                {
                    throw new MarketNotFoundException("Market not found and may have been removed", id);
                }
                throw;
            }
        }

        /// <summary>
        /// Attaching or removing a handler creates the list subscription if it does not exist yet.
        /// </summary>
        public event EventHandler<MarketListCollectionChangedEventArgs> MarketListCollectionChanged
        {
            add { MarketListSubscription.MarketListCollectionChanged += value; }
            remove { MarketListSubscription.MarketListCollectionChanged -= value; }
        }

        public event EventHandler<MarketSummaryChangedEventArgs> MarketChanged
        {
            add { MarketListSubscription.MarketChanged += value; }
            remove { MarketListSubscription.MarketChanged -= value; }
        }

        public event EventHandler<PriceSummaryChangedEventArgs> PriceChanged
        {
            add { MarketListSubscription.PriceChanged += value; }
            remove { MarketListSubscription.PriceChanged -= value; }
        }

        public event EventHandler<MarketListDisposingEventArgs> MarketListDisposing;
        void OnMarketListDisposing()
        {
            var handler = MarketListDisposing;
            if (handler != null)
            {
                handler(this, new MarketListDisposingEventArgs(this));
            }
        }

        /// <summary>
        /// Created once under _instanceLocker, so concurrent callers get the same cached
        /// subscription. Dispose hands it back to the cache.
        /// </summary>
        private IMarketListSubscription MarketListSubscription
        {
            get
            {
                lock (_instanceLocker)
                {
                    if (_marketListSubscription == null)
                    {
                        _marketListSubscription = _subscriptionCache.GetSubscription<IMarketListSubscription>(Id);
                    }
                    return _marketListSubscription;
                }
            }
        }

        private IMarketListSubscription _marketListSubscription = null;

        #region IDisposable Implementation

        public void Dispose()
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    return;
                }


                // Listeners are told before the subscription is returned and the children are
                // disposed.
                OnMarketListDisposing();
                if (_marketListSubscription != null)
                {
                    _subscriptionCache.ReturnSubscription(_marketListSubscription);
                    _marketListSubscription = null;
                }

                // Children are disposed with their parent. A repeat Dispose returns early because
                // of _isDisposed.
                if (_children != null)
                {
                    foreach (var child in _children)
                    {
                        child.Dispose();
                    }
                    _children.Clear();
                }

                _isDisposed = true;
            }
        }

        #endregion
    }
}
