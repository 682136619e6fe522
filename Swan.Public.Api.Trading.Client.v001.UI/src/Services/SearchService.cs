namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    /// <summary>
    /// The market search MarketService uses: the resolver's prefix match on the market name.
    /// </summary>
    class SearchService : MultiStringSearchResolver, ISearchService
    {
    }
}
