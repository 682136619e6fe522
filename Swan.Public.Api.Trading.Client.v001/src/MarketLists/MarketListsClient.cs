using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.Subscriptions;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.MarketLists
{
    /// <summary>
    /// Root of the market list tree. The snapshot is fetched once, on first enumeration, and reused
    /// until Dispose.
    /// </summary>
    internal class MarketListsClient : IMarketLists
    {
        private readonly ISwanClientContext _swanClientContext;
        private readonly ApiClientConfiguration _configuration;
        private readonly IRestAuthenticationClient _restAuthenticationClient;
        private readonly ISubscriptionCache _subscriptionCache;
        private List<IMarketList> _marketLists;

        private readonly object _instanceLocker = new object();
        private bool _isDisposed;

        internal MarketListsClient(ISwanClientContext swanClientContext, ApiClientConfiguration configuration, IRestAuthenticationClient restAuthenticationClient, ISubscriptionCache subscriptionCache)
        {
            _swanClientContext = swanClientContext;
            _configuration = configuration;
            _restAuthenticationClient = restAuthenticationClient;
            _subscriptionCache = subscriptionCache;
        }

        ~MarketListsClient()
        {
        }

        public IEnumerator<IMarketList> GetEnumerator()
        {
            lock (_instanceLocker)
            {
                if (_marketLists == null)
                {
                    // Only the first enumeration calls the service. The lock stops concurrent
                    // first calls from fetching twice.
                    _marketLists = GetMarketLists();
                }
                return _marketLists.GetEnumerator();
            }
        }
        
        List<IMarketList> GetMarketLists()
        {
            var uri = _configuration.MarketListsClientConfiguration.GetSnapshotUri();
            var apiResponseDtos = _restAuthenticationClient.Get<List<Swan.Api.Model.ApiResponseDto<MarketListDto>>>(uri);
            // Each response's Content is wrapped, and that wrapper in turn wraps its children.
            var list = apiResponseDtos.Select(r => (IMarketList)new MarketListClient(_swanClientContext, r.Content, _configuration, _restAuthenticationClient, _subscriptionCache)).ToList();
            return list;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public List<IMarketList> GetMarketGroups()
        {
            // These type filters walk only the top-level lists, not their children.
            var enumerable = this.Where(ml => ml.Id.Type == MarketListType.MarketGroup);
            return enumerable.ToList();
        }
        public List<IMarketList> GetSystemWatchlists()
        {
            var enumerable = this.Where(ml => ml.Id.Type == MarketListType.SystemWatchlist);
            return enumerable.ToList();
        }

        public List<IMarketList> GetUserWatchlists()
        {
            var enumerable = this.Where(ml => ml.Id.Type == MarketListType.UserWatchlist);
            return enumerable.ToList();
        }

        public IMarketList GetMarketList(MarketListIdDto id)
        {
            // Only top-level lists are searched, so the id of a child list ends in
            // MarketListNotFoundException.
            var marketList = this.FirstOrDefault(ml => Equals(ml.Id, id));
            if (marketList == null)
            {
                throw new MarketListNotFoundException(String.Format("Market List with Id: {0} not found", id), id);
            }

            return marketList;
        }

        public IMarketList GetMarkets(params int[] marketIds)
        {
            // Accepts 1 to 20 ids. For example, GetMarkets(1, 2, 3) builds a three-market custom
            // list. Duplicate ids are not checked here.
            if (marketIds.Length == 0)
            {
                throw new ArgumentException("At least one Market Id should be supplied.");
            }
            if (marketIds.Length > 20)
            {
                throw new ArgumentException("A custom list of Markets can only contain up to 20 Ids.");
            }
            // A new custom list is built on each call and is not kept here, so this Dispose never
            // disposes it. The caller owns it.
            var marketList = new MarketIdsMarketListClient(_swanClientContext, _configuration, _restAuthenticationClient, _subscriptionCache, marketIds);
            return marketList;
        }

        #region IDisposable Implementation

        public void Dispose()
        {
            lock (_instanceLocker)
            {
                if (_isDisposed)
                {
                    return;
                }

                if (_marketLists != null)
                {
                    // Dispose of all Live Clients
                    foreach (var marketList in _marketLists)
                    {
                        // Each list's own Dispose also disposes its children and returns its
                        // subscription.
                        marketList.Dispose();
                    }
                    _marketLists = null;
                }

                _isDisposed = true;
            }
        }

        #endregion
    }
}
