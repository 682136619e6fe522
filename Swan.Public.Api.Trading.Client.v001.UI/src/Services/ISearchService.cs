/*
 * Public search contract with the same signature as ISearchResolver: a criteria string and the
 * market list to search.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System.Collections.Generic;
    using Swan.Public.Api.Trading.Model.v001;

    public interface ISearchService
    {
        IList<MarketSearchResultDto> Search(string criteria, IList<MarketSearchResultDto> markets);
    }
}
