/*
 * Filters market search results to those whose name begins with the criteria, ignoring case under
 * the current culture, and returns them as a new list sorted by name with the same comparison.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Swan.Public.Api.Trading.Model.v001;

    class MultiStringSearchResolver : ISearchResolver
    {
        public IList<MarketSearchResultDto> Search(string criteria, IList<MarketSearchResultDto> markets)
        {
            return markets
                .Where(m => m.Name.StartsWith(criteria, StringComparison.CurrentCultureIgnoreCase))
                .OrderBy(m => m.Name, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }
    }
}
