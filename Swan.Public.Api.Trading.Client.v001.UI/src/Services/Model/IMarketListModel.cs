/*
 * Collection of market summaries keyed by int, with collection and value change events from
 * ITradingEntityCollection; it adds a price change event, its navigation path and the underlying
 * IMarketList.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services.Model
{
    using System;
    using System.Collections.Generic;
    using Swan.Public.Api.Trading.Client.v001.MarketLists;
    using Swan.Public.Api.Trading.Client.v001.Markets;
    using Swan.Public.Api.Trading.Client.v001.Prices;
    using Swan.Public.Api.Trading.Model.v001;

    public interface IMarketListModel : ITradingEntityCollection<int, MarketSummaryDto, MarketListCollectionChangedEventArgs, MarketSummaryChangedEventArgs>
    {
        event EventHandler<PriceSummaryChangedEventArgs> PriceChanged;

        IList<MarketListIdDto> NavigationList { get; }

        IMarketList MarketList { get; }
    }
}
