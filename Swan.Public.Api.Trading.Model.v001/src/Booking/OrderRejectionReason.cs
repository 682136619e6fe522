namespace Swan.Public.Api.Trading.Model.v001.Booking
{
    /// <summary>
    /// Represents the reason why an order was rejected.
    /// </summary>
    public enum OrderRejectionReason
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
        /// The order was rejected because it is not in an active state, possibly having been cancelled by
        /// the client.
        /// </summary>
        OrderNotActive,

        /// <summary>
        /// The order was rejected because the quantity did not meet the minimum stake for this market.
        /// </summary>
        MinStakeLimitExceeded,

        /// <summary>
        /// The order was rejected because the quantity did not meet the maximum stake for this market.
        /// </summary>
        MaxStakeLimitExceeded,

        /// <summary>
        /// The order was rejected because it was a standalone order (not attached to an opening position
        /// order) on a closing-only market.
        /// </summary>
        StandaloneOrderOnClosingOnlyMarket,

        /// <summary>
        /// The order was rejected because standlone (non-contingent) orders are not supported by this product
        /// and should instead be placed as part of an opening trade as contingent orders.
        /// </summary>
        StandaloneOrdersNotAllowed,

        /// <summary>
        /// The order was rejected because a good-til-date expiry is not supported by this product; only
        /// until-cancelled and at-end-of-day orders are supported.
        /// </summary>
        GoodTilDateOrdersNotAllowed,

        /// <summary>
        /// The order was rejected because a guaranteed protection is not supported in this context (not supported
        /// for FX cash, or not supported on limited risk accounts).
        /// </summary>
        GuaranteedOrdersNotAllowed,

        /// <summary>
        /// The order was rejected because contingent orders are not allowed.
        /// </summary>
        ContingentOrdersNotAllowed,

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
        /// The order was rejected because there is already a contingent closing order on this trade.
        /// Standalone orders on limited-risk accounts must be amended from the existing contingent order.
        /// </summary>
        MultipleClosingOrdersNotAlowed,

        /// <summary>
        /// The order was rejected because it was a standalone order (not attached to an opening position
        /// order) on a closing-only account.
        /// </summary>
        StandaloneOrderOnClosingOnlyAccount,

        /// <summary>
        /// The order was rejected because the account is suspended.
        /// </summary>
        SuspendedAccount,

        /// <summary>
        /// The order was rejected because the client account type does not match the market product type.
        /// </summary>
        MarketAccountTypeMismatch,

        /// <summary>
        /// The order was rejected because the stop distance was below the required minimum. Such orders are
        /// either configured to require this, or are non-guaranteed orders on a limited-risk account that
        /// may still be rejected due to slippage.
        /// </summary>
        GtdOrderDistanceBelowRequired,

        /// <summary>
        /// The order was rejected because the contingent stop or limit distance was below the required minimum.
        /// Such orders are either configured to require this, or are non-guaranteed orders on a limited-risk account
        /// that may still be rejected due to slippage.
        /// </summary>
        ContingentGtdOrderDistanceBelowRequired,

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
        /// The order was rejected because it was a standalone order (not attached to an opening position
        /// order) on a market in limit-short mode.
        /// </summary>
        StandaloneOrderOnLimitShortMarket,

        /// <summary>
        /// The order was rejected because this user is configured to force stop orders, but the client sent an order without
        /// one.
        /// </summary>
        MandatoryStopOrder,

        /// <summary>
        /// The requested order was considered to be far away from the current market, and thus is rejected.
        /// </summary>
        PriceDistanceThresholdExceeded,

        /// <summary>
        /// The order was rejected because position or order on a limited-risk market must be placed
        /// as an order with a stop order attached.
        /// </summary>
        NonGtdOrderPlacedOnLimitedRiskAccount,

        /// <summary>
        /// The contingent order was rejected because position or order on a limited-risk market must be
        /// placed as an order with a stop order attached.
        /// </summary>
        NonGtdContingentOrderPlacedOnLimitedRiskAccount,

        /// <summary>
        /// The order was rejected because the user is not in a jurisdiction that permits placing the requested
        /// order.
        /// </summary>
        IncorrectJurisdiction,

        /// <summary>
        /// The order was rejected because it was on a standard market but the account was limited-risk.
        /// </summary>
        GtdOrderPlacedOnNonLimitedRiskAccount,

        /// <summary>
        /// The contingent order was rejected because it was a standalone order (not attached to an opening position
        /// order) was on a standard market but the account was limited-risk.
        /// </summary>
        GtdContingentOrderPlacedOnNonLimitedRiskAccount,

        /// <summary>
        /// The order was rejected for an unknown reason.
        /// </summary>
        Other
    }
}
