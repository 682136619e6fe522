/*
 * Loads markets from an ISwanClient, exposes them as search results, searches them by text and
 * resolves a market id to an IMarketModel; the Try form reports success through its bool result.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System.Collections.Generic;
    using Swan.Public.Api.Trading.Model.v001;
    using Swan.Public.Api.Trading.Client.v001.UI.Services.Model;

    public interface IMarketService
    {
        void Load(ISwanClient client);

        IList<MarketSearchResultDto> AllMarkets { get; }

        IMarketModel GetMarketModel(int marketId);

        bool TryGetMarketModel(int marketId, out IMarketModel marketModel);

        IList<MarketSearchResultDto> Search(string criteria);
    }
}
