/*
 * Wraps a market list as a dictionary of market summaries keyed by integer id, together with the
 * navigation list it was opened with. Add/remove and market change events from the list go into
 * the base collection, which updates the dictionary and re-raises them. Price events update the
 * stored summary silently and are then re-raised through this model's own PriceChanged event. When
 * the list announces it is disposing, the model turns invalid and unsubscribes, and DoDispose
 * disposes the list only while the model is still valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Swan.Public.Api.Trading.Client.v001.MarketLists;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    public class MarketListModel
        : TradingEntityCollection<int, MarketSummaryDto, MarketListCollectionChangedEventArgs,
                MarketSummaryChangedEventArgs>,
            IMarketListModel
    {
        #region Constructors

        public MarketListModel(IList<MarketListIdDto> navigationList, IMarketList marketList,
            IErrorReportingService errorReportingService)
            : base(errorReportingService)
        {
            NavigationList = navigationList;
            MarketList = marketList;

            // Snapshot of the summaries present now; a repeated id makes ToDictionary throw, while
            // later events replace entries by id.
            Collection = MarketList.ToDictionary(dto => dto.Id);

            MarketList.MarketListCollectionChanged += MarketListOnMarketListCollectionChanged;
            MarketList.MarketChanged += MarketListOnMarketChanged;
            MarketList.PriceChanged += MarketListOnPriceChanged;
            MarketList.MarketListDisposing += MarketListOnMarketListDisposing;
            IsValid = true;
        }

        #endregion

        #region Private Methods

        private void MarketListOnMarketListCollectionChanged(object sender,
            MarketListCollectionChangedEventArgs marketListCollectionChangedEventArgs)
        {
            var marketSummaryDto = marketListCollectionChangedEventArgs.Market;
            OnCollectionChanged(marketSummaryDto.Id, marketSummaryDto,
                marketListCollectionChangedEventArgs.Action,
                marketListCollectionChangedEventArgs);
        }

        private void MarketListOnMarketChanged(object sender,
            MarketSummaryChangedEventArgs marketChangedEventArgs)
        {
            var marketSummaryDto = marketChangedEventArgs.Market;
            OnValueChanged(marketSummaryDto.Id, marketSummaryDto, marketChangedEventArgs);
        }

        private void MarketListOnPriceChanged(object sender, PriceSummaryChangedEventArgs priceChangedEventArgs)
        {
            var marketSummaryDto = priceChangedEventArgs.Market;
            // Passing null makes the base store the new summary without raising ValueChanged, so a
            // price tick reaches listeners only through PriceChanged below, after the base lock
            // has been released.
            OnValueChanged(marketSummaryDto.Id, marketSummaryDto, null);
            if (PriceChanged != null)
                PriceChanged(this, priceChangedEventArgs);
        }

        private void MarketListOnMarketListDisposing(object sender, MarketListDisposingEventArgs marketListDisposingEventArgs)
        {
            // With IsValid false, DoDispose skips disposing a list that has already announced its
            // own disposal.
            IsValid = false;
            MarketList.MarketListDisposing -= MarketListOnMarketListDisposing;
            MarketList.PriceChanged -= MarketListOnPriceChanged;
            MarketList.MarketChanged -= MarketListOnMarketChanged;
            MarketList.MarketListCollectionChanged -= MarketListOnMarketListCollectionChanged;
        }

        #endregion

        #region IMarketListModel Implementation

        #region Public Properties

        public IList<MarketListIdDto> NavigationList { get; private set; }

        public IMarketList MarketList { get; private set; }

        #endregion

        public event EventHandler<PriceSummaryChangedEventArgs> PriceChanged;

        #endregion

        /// <summary>
        /// Does nothing once MarketListOnMarketListDisposing has run, because that handler cleared
        /// IsValid.
        /// </summary>
        public override void DoDispose()
        {
            if (IsValid)
            {
                MarketList.Dispose();
            }
        }
    }
}
