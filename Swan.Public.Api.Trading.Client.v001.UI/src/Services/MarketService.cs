/*
 * Holds the client's full market search results and caches at most one market model, for the
 * market id last requested. Load must run first: it stores the client, hooks its disposing event
 * and searches all markets once, and Search then filters that stored list through the search
 * service rather than querying the client again. GetMarketModel reuses the cached model while it
 * is valid and for the same id, and otherwise disposes it and fetches the market again; the cached
 * model is also disposed when the client disposes.
 */
using System;
using System.Collections.Generic;
using Swan.Api.Client.Instrumentation;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    public class MarketService : ServiceBase, IMarketService
    {
        /// <summary>
        /// Serialises reads and rebuilds of _marketModel between GetMarketModel and
        /// TryGetMarketModel.
        /// </summary>
        private readonly object _instanceLocker = new object();

        private readonly IErrorReportingService _errorReportingService;
        private readonly ISearchService _searchService;

        private ISwanClient _client;
        private IMarketModel _marketModel;

        public MarketService(IErrorReportingService errorReportingService, ISearchService searchService, ILogging logging) : base(logging)
        {
            _errorReportingService = errorReportingService;
            _searchService = searchService;
        }

        public void Load(ISwanClient client)
        {
            _client = client;
            _client.ClientDisposing += ClientOnClientDisposing;
            AllMarkets = _client.SearchMarkets(MarketSearchCriteria.AllMarketsSearchCriteria);
        }

        // not marked explicit as should only be publicly available after closing and opening again
        public IList<MarketSearchResultDto> AllMarkets { get; set; }

        /// <summary>
        /// For example, asking for market 7 twice returns the same model, while asking for 8 next
        /// disposes market 7's model and builds one for 8.
        /// </summary>
        public IMarketModel GetMarketModel(int marketId)
        {
            lock (_instanceLocker)
            {
                if (!IsMarketModelLoadedAndValid(marketId))
                {
                    DisposeMarketModel();
                    var market = _client.GetMarket(marketId);
                    _marketModel = new MarketModel(market, _errorReportingService);
                }
                return _marketModel;
            }
        }

        private bool IsMarketModelLoadedAndValid(int marketId)
        {
            return (_marketModel!=null && _marketModel.IsValid && _marketModel.Market.Id == marketId);
        }

        /// <summary>
        /// Only reads the cache, so no market is fetched: it returns false with a null model when
        /// nothing valid is cached for marketId.
        /// </summary>
        public bool TryGetMarketModel(int marketId, out IMarketModel marketModel)
        {
            marketModel = null;

            lock (_instanceLocker)
            {
                if (IsMarketModelLoadedAndValid(marketId))
                {
                    marketModel = _marketModel;
                }
            }

            return marketModel != null;
        }

        public IList<MarketSearchResultDto> Search(string criteria)
        {
            return _searchService.Search(criteria, AllMarkets);
        }

        /// <summary>
        /// Nulling the field after disposing makes the next GetMarketModel fetch the market again.
        /// </summary>
        private void DisposeMarketModel()
        {
            if (_marketModel != null)
            {
                _marketModel.Dispose();
                _marketModel = null;
            }
        }

        private void ClientOnClientDisposing(object sender, EventArgs eventArgs)
        {
            DisposeMarketModel();
        }
    }
}
