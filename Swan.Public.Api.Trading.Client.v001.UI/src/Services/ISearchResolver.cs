/*
 * Internal contract that filters a given list of market search results by a criteria string.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System.Collections.Generic;
    using Swan.Public.Api.Trading.Model.v001;

    internal interface ISearchResolver
    {
        IList<MarketSearchResultDto> Search(string criteria, IList<MarketSearchResultDto> markets);
    }
}
