using System;
using System.Collections.Generic;
using System.Linq;
using Swan.Public.Api.Trading.Client.v001.MarketLists;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.MarketList
{
    /// <summary>
    /// Holds no markets: Markets is always empty and GetMarket throws for every id. Handlers can be
    /// added and removed, but nothing in this class raises the events.
    /// </summary>
    internal class EmptyMarketListItemsSubscription : IMarketListItemsSubscription
    {
        private bool _isDisposed;
        private EventHandler<MarketListCollectionChangedEventArgs> _marketListCollectionChanged;
        private EventHandler<MarketSummaryChangedEventArgs> _marketChanged;
        private EventHandler<PriceSummaryChangedEventArgs> _priceChanged;
        private readonly object _instanceLocker = new object();

        public EmptyMarketListItemsSubscription(long[] marketIds)
        {
            // The ids are kept only as Key. No market data is fetched for them.
            Key = marketIds;
        }

        ~EmptyMarketListItemsSubscription()
        {
        }

        public object Key { get; private set; }

        public IEnumerable<MarketSummaryDto> Markets { get { return Enumerable.Empty<MarketSummaryDto>(); } }

        public MarketSummaryDto GetMarket(int id)
        {
            // Every id counts as not found, and the error here is ArgumentException rather than
            // MarketNotFoundException.
            throw new ArgumentException(string.Format("Market with Id: {0} not found", id));
        }

        public event EventHandler<MarketListCollectionChangedEventArgs> MarketListCollectionChanged
        {
            add { _marketListCollectionChanged += value; }
            remove { _marketListCollectionChanged -= value; }
        }

        public event EventHandler<MarketSummaryChangedEventArgs> MarketChanged
        {
            add { _marketChanged += value; }
            remove { _marketChanged -= value; }
        }

        public event EventHandler<PriceSummaryChangedEventArgs> PriceChanged
        {
            add { _priceChanged += value; }
            remove { _priceChanged -= value; }
        }

        public void Dispose()
        {
            lock (_instanceLocker) _isDisposed = true;
        }
    }
}
