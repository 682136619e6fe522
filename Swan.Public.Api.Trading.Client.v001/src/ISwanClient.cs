using System;
using Swan.Public.Api.Trading.Client.v001.FinancialProfile;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.MarketLists;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001
{
    /// <summary>
    /// Provides access to the Public REST API.
    /// </summary>
    public interface ISwanClient : IDisposable
    {
        /// <summary>
        /// Exposes the settings for creating orders on the account.
        /// </summary>
        OrderSettingsDto OrderSettings { get; }

        /// <summary>
        /// Exposes the settings(/constraints) for creating limited risk trades/orders on the account
        /// </summary>
        LimitedRiskSettingsDto LimitedRiskSettings { get; }

        /// <summary>
        /// Gets detailed information of the specified market.
        /// </summary>
        /// <param name="marketId">The unique market identifier.</param>
        IMarket GetMarket(int marketId);

        /// <summary>
        /// Searches for markets based on a criteria of the fields.
        /// Use this method if you want to find all the markets matching the search string.
        /// </summary>
        /// <param name="criteria">The search criteria.</param>
        System.Collections.Generic.IList<MarketSearchResultDto> SearchMarkets(MarketSearchCriteria criteria);

        /// <summary>
        /// Provides access to market lists.
        /// </summary>
        IMarketLists MarketLists { get; }
        
        /// <summary>
        /// Provides access to open trades.
        /// </summary>
        ITrades OpenTrades { get; }

        /// <summary>
        /// Provides access to open orders.
        /// </summary>
        IOrders OpenOrders { get; }

        /// <summary>
        /// Spread and margin band lookups for markets on this account.
        /// </summary>
        ISpreadProfileService SpreadProfileService { get; }

        IMarginProfileService MarginProfileService { get; }

        /// <summary>
        /// Raised when the client begins disposing, so holders of markets, trades or orders can
        /// release them first.
        /// </summary>
        event EventHandler ClientDisposing;
    }
}
