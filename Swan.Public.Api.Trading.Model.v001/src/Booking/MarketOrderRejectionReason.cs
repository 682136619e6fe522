namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Represents the reason why a market order was rejected.
    /// </summary>
    public enum MarketOrderRejectionReason
    {
        /// <summary>
        /// The order has not been rejected. This should never be used.
        /// </summary>
        None = 0,

        /// <summary>
        /// The order was rejected due to a system error. Please try again later if appropriate. If the
        /// problem persists, please contact customer service, and include the timestamp of the booking.
        /// </summary>
        SystemError,

        /// <summary>
        /// The order was rejected due to insufficient funds to meet the margin requirement.
        /// </summary>
        MarginRequirementNotMet,

        /// <summary>
        /// The order was rejected due to insufficient resources to meet the autoclose-out margin requirement.
        /// </summary>
        AutoCloseoutBreach,

        /// <summary>
        /// The order was rejected because the price is not in the history. This should not happen, as price
        /// references are not permitted for market orders.
        /// </summary>
        PriceNotInHistory,

        /// <summary>
        /// The order was rejected because the market is closed, or in a rollover period. Please try again
        /// later, once the market has re-opened.
        /// </summary>
        PriceNotInTradeableState,

        /// <summary>
        /// The order was rejected because the trading account id/type were not found for the client account.
        /// </summary>
        TradingAccountNotFound,

        /// <summary>
        /// No quote was supplied, meaning the client has chosen to trade in a different currency than the
        /// market currency. This is not permitted.
        /// </summary>
        UnsupportedCurrency,

        /// <summary>
        /// The requested quantity was zero, meaning no deal price was able to be calculated. This is not
        /// permitted.
        /// </summary>
        ZeroQuantity,

        /// <summary>
        /// The order was rejected because the client account id was not found.
        /// </summary>
        ClientAccountNotFound,

        /// <summary>
        /// The order was rejected because the market was not found.
        /// </summary>
        MarketNotFound,

        /// <summary>
        /// The order was rejected because the quantity did not meet the minimum stake for this market.
        /// </summary>
        MinStakeLimitExceeded,

        /// <summary>
        /// The order was rejected because the quantity did not meet the maximum stake for this market.
        /// </summary>
        MaxStakeLimitExceeded,

        /// <summary>
        /// The order was rejected because the market is not currently trading.
        /// </summary>
        MarketIsNotTrading,

        /// <summary>
        /// The order was rejected because the user has exceeded the maximum trading quantity for the
        /// waived deposit facility being used.
        /// </summary>
        TradeQuantityExceeded,

        /// <summary>
        /// The order was rejected because the quantity was less than zero.
        /// </summary>
        IncorrectQuantity,

        /// <summary>
        /// The order was rejected because the account is suspended.
        /// </summary>
        SuspendedAccount,

        /// <summary>
        /// The order was rejected because the client account type does not match the market product type.
        /// </summary>
        MarketAccountTypeMismatch,

        /// <summary>
        /// The order was rejected because the market price used for execution did not match the underlying
        /// market data.
        /// </summary>
        PriceValueMismatch,

        /// <summary>
        /// The order was rejected because the requested quantity would have taken the account's position over the up-limit.
        /// </summary>
        MarketUpLimit,

        /// <summary>
        /// The order was rejected because the requested quantity would have taken the account's position over the down-limit.
        /// </summary>
        MarketDownLimit,

        /// <summary>
        /// The order was rejected because the requested quantity would have taken the account's position over the short limit.
        /// </summary>
        MarketShortLimit,

        /// <summary>
        /// The order was rejected because the requested quantity would have taken the account's position over the short limit.
        /// </summary>
        MarketShortLimitOverclosing,

        /// <summary>
        /// The requested quote was considered to be far away from the current market, and thus was rejected.
        /// </summary>
        PriceDistanceThresholdExceeded,

        /// <summary>
        /// The order was rejected because the user is not in a jurisdiction that permits placing the requested
        /// order.
        /// </summary>
        IncorrectJurisdiction,

        /// <summary>
        /// The order was rejected because the user has attempted to place an overclosing order against a closed trade.
        /// </summary>
        TradeNotOpen,

        /// <summary>
        /// The order was rejected because the requested market does not allow opening trades.
        /// </summary>
        OpeningTradeOnClosingOnlyMarket,

        /// <summary>
        /// The order was rejected because the requested market does not allow overclosing trades.
        /// </summary>
        OverclosingTradeOnClosingOnlyMarket,

        /// <summary>
        /// The order was rejected because the account is in a state that does not allow opening trades.
        /// </summary>
        OpeningTradeOnClosingOnlyAccount,

        /// <summary>
        /// The order was rejected because the account is in a state that does not allow overclosing trades.
        /// </summary>
        OverclosingTradeOnClosingOnlyAccount,

        /// <summary>
        /// The booked trade would have exceeded the trade booking frequency limits.
        /// </summary>
        TradeBookingFrequencyLimitExceeded,

        /// <summary>
        /// The order was rejected because the price was a quote, and thus not supported.
        /// </summary>
        QuoteNotSupportedByApi,

        /// <summary>
        /// The order was rejected for an unknown reason.
        /// </summary>
        Other
    }
}
