/*
 * Gives each subscription group a fixed numeric code; the values are explicit, so member order
 * does not matter.
 */
namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Subscriptions
{
    internal enum GroupType
    {
        /// <summary>
        /// Plural-named groups sit 100 above their single-item group, for example Position 1013 and
        /// Positions 1113.
        /// </summary>
        PublicApiV1Position = 1013,
        PublicApiV1Positions = 1113,
        PublicApiV1ExchangeSubscriptions = 1012,
        PublicApiV1Account = 1001,
        PublicApiV1AccountResources = 1002,
        /// <summary>
        /// Order responses step by 100: booking 1008, editing 1108, cancelling 1208, matching Order
        /// 1009 and OrdersByTrade 1209.
        /// </summary>
        PublicApiV1OrderCancellingResponses = 1208,
        PublicApiV1OrderEditingResponses = 1108,
        PublicApiV1TradeBookingResponses = 1006,
        PublicApiV1Trade = 1007,
        PublicApiV1Trades = 1107,
        PublicApiV1MarketOrderBookingResponses = 1010,
        PublicApiV1OrderBookingResponses = 1008,
        PublicApiV1Order = 1009,
        PublicApiV1Orders = 1109,
        PublicApiV1OrdersByTrade = 1209,
        PublicApiV1Market = 1005,
        PublicApiV1Markets = 1105,
        PublicApiV1MarketList = 1004,
        PublicApiV1MarketLists = 1104,
        PublicApiV1MarketSummary = 1011,
        PublicApiV1MarketSummarys = 1111,
        PublicApiV1TradingAccount = 1003,
        PublicApiV1TradingAccounts = 1103
    }
}
