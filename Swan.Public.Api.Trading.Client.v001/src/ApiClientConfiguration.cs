/*
 * Bundles a base URI, one configuration per API area and the client settings into a single object
 * that clients read their endpoints from; for example, the account history client builds its
 * request URI from AccountHistoryClientConfiguration.BaseUri. The constructor only assigns the
 * references as passed and checks none of them, so a null argument shows up later, when a client
 * dereferences that member.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.AccountHistory;
using Swan.Public.Api.Trading.Client.v001.Accounts;
using Swan.Public.Api.Trading.Client.v001.Authentication;
using Swan.Public.Api.Trading.Client.v001.FinancialProfile;
using Swan.Public.Api.Trading.Client.v001.MarketLists;
using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Client.v001.MarketOrders;
using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Client.v001.Trades;
using Swan.Api.Client;

namespace Swan.Public.Api.Trading.Client.v001
{
    internal class ApiClientConfiguration
    {
        /// <summary>
        /// Gets or sets the base URI.
        /// </summary>
        /// <value>The base URI.</value>
        public Uri BaseUri { get; private set; }

        /// <summary>
        /// Unlike the other area configurations, this one has an internal setter, so code in the
        /// same assembly can replace the authentication configuration, and with it the credentials,
        /// after construction.
        /// </summary>
        public AuthenticationClientConfiguration AuthenticationClientConfiguration { get; internal set; }
        public AccountClientConfiguration AccountClientConfiguration { get; private set; }
        public AccountHistoryClientConfiguration AccountHistoryClientConfiguration { get; private set; }
        public MarketListsClientConfiguration MarketListsClientConfiguration { get; private set; }
        public MarketsClientConfiguration MarketsClientConfiguration { get; private set; }
        public PricesClientConfiguration PricesClientConfiguration { get; private set; }
        public MarketOrdersClientConfiguration MarketOrdersClientConfiguration { get; private set; }
        public TradesClientConfiguration TradesClientConfiguration { get; private set; }
        public OrdersClientConfiguration OrdersClientConfiguration { get; private set; }
        public FinancialProfileClientConfiguration FinancialProfileClientConfiguration { get; private set; }
        /// <summary>
        /// ClientSettings has a public setter, so it can be swapped after construction by any
        /// caller that can reach this internal type.
        /// </summary>
        public ClientSettings ClientSettings { get; set; }

        /// <summary>
        /// Each configuration type in the parameter list is distinct, so passing two of them in the
        /// wrong order fails to compile rather than silently swapping endpoints.
        /// </summary>
        public ApiClientConfiguration(Uri baseUri, AuthenticationClientConfiguration authenticationClientConfiguration,
            AccountClientConfiguration accountClientConfiguration,
            AccountHistoryClientConfiguration accountHistoryClientConfiguration,
            MarketListsClientConfiguration marketListsClientConfiguration,
            MarketsClientConfiguration marketsClientConfiguration, PricesClientConfiguration pricesClientConfiguration,
            MarketOrdersClientConfiguration marketOrdersClientConfiguration, TradesClientConfiguration tradesClientConfiguration,
            OrdersClientConfiguration ordersClientConfiguration, FinancialProfileClientConfiguration financialProfileClientConfiguration, ClientSettings clientSettings)
        {
            // The base URI is stored exactly as given, without the relative segment that each area
            // configuration resolves onto its own BaseUri.
            BaseUri = baseUri;
            AuthenticationClientConfiguration = authenticationClientConfiguration;
            AccountClientConfiguration = accountClientConfiguration;
            AccountHistoryClientConfiguration = accountHistoryClientConfiguration;
            MarketListsClientConfiguration = marketListsClientConfiguration;
            MarketsClientConfiguration = marketsClientConfiguration;
            PricesClientConfiguration = pricesClientConfiguration;
            MarketOrdersClientConfiguration = marketOrdersClientConfiguration;
            TradesClientConfiguration = tradesClientConfiguration;
            OrdersClientConfiguration = ordersClientConfiguration;
            FinancialProfileClientConfiguration = financialProfileClientConfiguration;
            ClientSettings = clientSettings;
        }
    }
}
