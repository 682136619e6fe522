using System;
using System.Collections.Generic;

namespace Swan.Public.Api.Trading.Model.v001.Interfaces
{
    /// <summary>
    /// Represents a market, with underlying rules and current prices.
    /// </summary>
    public interface IMarketDto : IFinancialProfileMarketDto
    {
        /// <summary>
        /// Gets the market ID.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the market name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the type of market, which determines the tradeable product type.
        /// </summary>
        ProductType MarketType { get; }

        /// <summary>
        /// Gets the recurrence of expiry for the market.
        /// </summary>
        LifecycleType LifecycleType { get; }

        /// <summary>
        /// Gets the type of underlying.
        /// </summary>
        UnderlyingType UnderlyingType { get; }

        /// <summary>
        /// Gets the primary instrument currency of the market.
        /// </summary>
        int CurrencyId { get; }

        /// <summary>
        /// Gets the number of decimals for display/bet placement purposes.
        /// </summary>
        int DecimalPlaces { get; }

        /// <summary>
        /// Gets the maximum stake for trades on this market.
        /// </summary>
        decimal MaxStake { get; }

        /// <summary>
        /// Gets the minimum stake for trades on this market.
        /// </summary>
        decimal MinStake { get; }

        /// <summary>
        /// Gets the long position limit in normal trading.
        /// </summary>
        decimal OurSizeLong { get; }

        /// <summary>
        /// Gets the short position limit in normal trading.
        /// </summary>
        decimal OurSizeShort { get; }

        /// <summary>
        /// Gets the long position limit in limit short mode.
        /// </summary>
        decimal OurSizeLongFast { get; }

        /// <summary>
        /// Gets the short position limit in limit short mode.
        /// </summary>
        decimal OurSizeShortFast { get; }

        /// <summary>
        /// Gets the generic bet per value.
        /// </summary>
        decimal BetPer { get; }

        /// <summary>
        /// Gets a value indicating whether the current user can trade this market via the API.
        /// </summary>
        bool TradeViaApi { get; }

        /// <summary>
        /// Gets the current market open status.
        /// </summary>
        MarketStatus MarketStatus { get; }

        /// <summary>
        /// Gets a value indicating whether the market allows simple (non-contingent) orders.
        /// </summary>
        bool AllowSimpleOrders { get; }

        /// <summary>
        /// Gets a value indicating whether the market allows standalone contingent protection orders.
        /// </summary>
        bool AllowContingentOrders { get; }

        /// <summary>
        /// Gets a value indicating whether the market allows trailing stop orders.
        /// </summary>
        bool AllowTrailingOrders { get; }

        /// <summary>
        /// Gets a value indicating whether the market allows guaranteed orders.
        /// </summary>
        bool AllowGuaranteedOrders { get; }

        /// <summary>
        /// Gets a textual description of the expiry basis of the market.
        /// </summary>
        string BasisOfExpiry { get; }

        /// <summary>
        /// Gets a textual description of the last trading day for the market.
        /// </summary>
        string BasisOfLastTrading { get; }

        /// <summary>
        /// Gets the rollover date for the market, or null if rollover is not applicable.
        /// </summary>
        DateTime? RolloverDate { get; }

        /// <summary>
        /// Gets the last trading date for the market, or null if expiry is on-going.
        /// </summary>
        DateTime? LastTradingDate { get; }

        /// <summary>
        /// Gets a value indicating whether this market trades 24 hours a day.
        /// </summary>
        bool IsTwentyFourHours { get; }

        /// <summary>
        /// Gets the market open time in Client-Time-Adjusted UTC, or null if 24 hours.
        /// </summary>
        TimeSpan? MarketOpenTime { get; }

        /// <summary>
        /// Gets the market close time in Client-Time-Adjusted UTC, or null if 24 hours.
        /// </summary>
        TimeSpan? MarketCloseTime { get; }

        /// <summary>
        /// Gets the cost of guaranteed orders.
        /// </summary>
        decimal GuaranteedCharge { get; }

        /// <summary>
        /// Gets the unit type of the guaranteed order cost.
        /// </summary>
        DistanceType GuaranteedChargeType { get; }

        /// <summary>
        /// Gets the minimum distance of guaranteed orders.
        /// </summary>
        decimal GuaranteedMinDistance { get; }

        /// <summary>
        /// Gets the unit type of the minimum guaranteed order distance.
        /// </summary>
        DistanceType GuaranteedMinDistanceType { get; }

        /// <summary>
        /// Gets the exchange ID.
        /// </summary>
        int ExchangeId { get; }

        /// <summary>
        /// Gets the minimum margin requirement for this market.
        /// </summary>
        decimal MinMarginRequirement { get; }

        /// <summary>
        /// Gets the type of settlement/expiry for this market.
        /// </summary>
        SettlementType SettlementType { get; }

        /// <summary>
        /// Gets the collection of periods where the underlying market is not trading or not trusting (following a price outage in the underlying
        /// system).
        /// </summary>
        IList<UnderlyingBreakDto> UnderlyingBreaks { get; }

        /// <summary>
        /// Gets the current price of the market.
        /// </summary>
        MarketPriceDto Price { get; }

        /// <summary>
        /// Gets the expiry date of the market in full.
        /// </summary>
        DateTime? ExpiryDate { get; }
    }
}
