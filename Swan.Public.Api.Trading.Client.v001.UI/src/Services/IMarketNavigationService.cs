/*
 * Loads market lists from an ISwanClient and exposes them as all lists, market groups, system
 * watchlists and user watchlists; a navigation path of MarketListIdDto resolves to a market list
 * model.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System.Collections.Generic;
    using MarketLists;
    using Swan.Public.Api.Trading.Model.v001;
    using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;

    public interface IMarketNavigationService
    {
        void Load(ISwanClient client);

        IList<IMarketList> AllMarketLists { get; }

        IList<IMarketList> MarketGroups { get; }

        IList<IMarketList> SystemWatchlists { get; }

        IList<IMarketList> UserWatchlists { get; }

        IMarketListModel GetMarketList(List<MarketListIdDto> navigationList);

        /// <summary>
        /// Try form of GetMarketList, whose bool result tells whether a model was found.
        /// </summary>
        bool TryGetMarketListModel(List<MarketListIdDto> navigationList, out IMarketListModel marketListModel);
    }
}
