/*
 * Maps a streamed market update of 50 fields to a MarketDto. GetData reads each field by index
 * with a typed reader: int, long, decimal, bool, enum, nullable date and time span, raw string,
 * and one JSON array. It then groups the six price-state flags into MarketPriceStateDto, nests
 * that in MarketPriceDto with the other "p."-prefixed values, and passes everything to MarketDto's
 * constructor. FieldNames lists the same keys in the same order after the standard names, and that
 * order is the contract with the index constants.
 */
namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
    using Swan.Api.Client.Extensions;
    using Swan.Api.Client.Lightstreamer;
    using Swan.Api.Client.Lightstreamer.Deserializers;
    using Swan.Public.Api.Trading.Model.v001;
    using System.Collections.Generic;
    using System.Globalization;

    internal class MarketDeserializer : Deserializer<MarketDto>
    {
        #region Private readonly fields

        /// <summary>
        /// The parameterless constructor gives culture-independent (invariant) formatting data.
        /// Being static, it is shared by every instance and passed to each nullable date read in
        /// GetData.
        /// </summary>
        private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();

        #endregion

        #region Protected constants

        /// <summary>
        /// Keys listed by FieldNames, one per field GetData reads; their order here matches the
        /// index constants below.
        /// </summary>
        protected const string Id = "id";
        protected const string Name = "n";
        protected const string MarketType = "mt";
        protected const string LifecycleType = "lt";
        protected const string UnderlyingType = "ut";
        protected const string CurrencyId = "cid";
        protected const string DecimalPlaces = "dp";
        protected const string MaxStake = "mxs";
        protected const string MinStake = "mns";
        protected const string OurSizeLong = "osl";
        protected const string OurSizeShort = "oss";
        protected const string OurSizeLongFast = "oslf";
        protected const string OurSizeShortFast = "ossf";
        protected const string BetPer = "bp";
        protected const string TradeViaApi = "tva";
        protected const string MarketStatus = "ms";
        protected const string AllowSimpleOrders = "aso";
        protected const string AllowContingentOrders = "aco";
        protected const string AllowTrailingOrders = "ato";
        protected const string AllowGuaranteedOrders = "ago";
        protected const string BasisOfExpiry = "boe";
        protected const string BasisOfLastTrading = "bolt";
        protected const string RolloverDate = "rd";
        protected const string LastTradingDate = "ltd";
        protected const string IsTwentyFourHours = "itfh";
        protected const string MarketOpenTime = "mot";
        protected const string MarketCloseTime = "mct";
        protected const string GuaranteedCharge = "gc";
        protected const string GuaranteedChargeType = "gct";
        protected const string GuaranteedMinDistance = "gmd";
        protected const string GuaranteedMinDistanceType = "gmdt";
        protected const string ExchangeId = "eid";
        protected const string MinMarginRequirement = "mmr";
        protected const string SettlementType = "st";
        protected const string UnderlyingBreaks = "ubs";
        /// <summary>
        /// The "p." keys are one flattened price object that GetData rebuilds into MarketPriceDto,
        /// and the "p.s." keys form its nested MarketPriceStateDto.
        /// </summary>
        protected const string PriceId = "p.id";
        protected const string PriceMarketId = "p.mid";
        protected const string PriceBid = "p.b";
        protected const string PriceAsk = "p.a";
        protected const string PriceHigh = "p.h";
        protected const string PriceLow = "p.l";
        protected const string PriceChangeOnDay = "p.cod";
        protected const string PriceChangeOnDayPercentage = "p.codp";
        protected const string PriceStateIndicative = "p.s.i";
        protected const string PriceStateFast = "p.s.f";
        protected const string PriceStateWide = "p.s.w";
        protected const string PriceStateStale = "p.s.s";
        protected const string PriceStateMisconfigured = "p.s.m";
        protected const string PriceStateUnavailable = "p.s.u";
        protected const string ExpiryDate = "ed";

        /// <summary>
        /// Indices run 6 through 55 with no gaps, in the exact order of the keys above. A new field
        /// needs a key, an index, a read in GetData and an Add in FieldNames at the matching
        /// position; a field inserted mid-list shifts every later index.
        /// </summary>
        protected const int IdIndex = 6;
        protected const int NameIndex = 7;
        protected const int MarketTypeIndex = 8;
        protected const int LifecycleTypeIndex = 9;
        protected const int UnderlyingTypeIndex = 10;
        protected const int CurrencyIdIndex = 11;
        protected const int DecimalPlacesIndex = 12;
        protected const int MaxStakeIndex = 13;
        protected const int MinStakeIndex = 14;
        protected const int OurSizeLongIndex = 15;
        protected const int OurSizeShortIndex = 16;
        protected const int OurSizeLongFastIndex = 17;
        protected const int OurSizeShortFastIndex = 18;
        protected const int BetPerIndex = 19;
        protected const int TradeViaApiIndex = 20;
        protected const int MarketStatusIndex = 21;
        protected const int AllowSimpleOrdersIndex = 22;
        protected const int AllowContingentOrdersIndex = 23;
        protected const int AllowTrailingOrdersIndex = 24;
        protected const int AllowGuaranteedOrdersIndex = 25;
        protected const int BasisOfExpiryIndex = 26;
        protected const int BasisOfLastTradingIndex = 27;
        protected const int RolloverDateIndex = 28;
        protected const int LastTradingDateIndex = 29;
        protected const int IsTwentyFourHoursIndex = 30;
        protected const int MarketOpenTimeIndex = 31;
        protected const int MarketCloseTimeIndex = 32;
        protected const int GuaranteedChargeIndex = 33;
        protected const int GuaranteedChargeTypeIndex = 34;
        protected const int GuaranteedMinDistanceIndex = 35;
        protected const int GuaranteedMinDistanceTypeIndex = 36;
        protected const int ExchangeIdIndex = 37;
        protected const int MinMarginRequirementIndex = 38;
        protected const int SettlementTypeIndex = 39;
        protected const int UnderlyingBreaksIndex = 40;
        /// <summary>
        /// The price indices 41–54 sit between UnderlyingBreaksIndex and ExpiryDateIndex, so
        /// ExpiryDate, a market-level value, comes last at 55.
        /// </summary>
        protected const int PriceIdIndex = 41;
        protected const int PriceMarketIdIndex = 42;
        protected const int PriceBidIndex = 43;
        protected const int PriceAskIndex = 44;
        protected const int PriceHighIndex = 45;
        protected const int PriceLowIndex = 46;
        protected const int PriceChangeOnDayIndex = 47;
        protected const int PriceChangeOnDayPercentageIndex = 48;
        protected const int PriceStateIndicativeIndex = 49;
        protected const int PriceStateFastIndex = 50;
        protected const int PriceStateWideIndex = 51;
        protected const int PriceStateStaleIndex = 52;
        protected const int PriceStateMisconfiguredIndex = 53;
        protected const int PriceStateUnavailableIndex = 54;
        protected const int ExpiryDateIndex = 55;

        #endregion

        #region Public Method

        public override LightstreamerMessage<MarketDto> GetData(global::Lightstreamer.DotNet.Client.IUpdateInfo serializedData)
        {
            // Reads go by position, so their order here does not matter; what matters is that each
            // index matches its key's place in FieldNames.
            var id = serializedData.GetInt(IdIndex);
            // Name, and later the two basis fields, are taken as raw strings from GetNewValue with
            // no conversion.
            var name = serializedData.GetNewValue(NameIndex);
            // The "mt" key is read as ProductType. The enum type chosen for each read decides how
            // its text is turned into a value.
            var marketType = serializedData.GetEnum<ProductType>(MarketTypeIndex);
            var lifecycleType = serializedData.GetEnum<LifecycleType>(LifecycleTypeIndex);
            var underlyingType = serializedData.GetEnum<UnderlyingType>(UnderlyingTypeIndex);
            var currencyId = serializedData.GetInt(CurrencyIdIndex);
            var decimalPlaces = serializedData.GetInt(DecimalPlacesIndex);
            var maxStake = serializedData.GetDecimal(MaxStakeIndex);
            var minStake = serializedData.GetDecimal(MinStakeIndex);
            var ourSizeLong = serializedData.GetDecimal(OurSizeLongIndex);
            var ourSizeShort = serializedData.GetDecimal(OurSizeShortIndex);
            var ourSizeLongFast = serializedData.GetDecimal(OurSizeLongFastIndex);
            var ourSizeShortFast = serializedData.GetDecimal(OurSizeShortFastIndex);
            var betPer = serializedData.GetDecimal(BetPerIndex);
            var tradeViaApi = serializedData.GetBool(TradeViaApiIndex);
            var marketStatus = serializedData.GetEnum<MarketStatus>(MarketStatusIndex);
            var allowSimpleOrders = serializedData.GetBool(AllowSimpleOrdersIndex);
            var allowContingentOrders = serializedData.GetBool(AllowContingentOrdersIndex);
            var allowTrailingOrders = serializedData.GetBool(AllowTrailingOrdersIndex);
            var allowGuaranteedOrders = serializedData.GetBool(AllowGuaranteedOrdersIndex);
            var basisOfExpiry = serializedData.GetNewValue(BasisOfExpiryIndex);
            var basisOfLastTrading = serializedData.GetNewValue(BasisOfLastTradingIndex);
            // Rollover, last trading and expiry dates use the nullable reader with the shared
            // DateTimeFormatInfo, and open and close times use the nullable time-span reader, so
            // these five values may be absent on a market.
            var rolloverDate = serializedData.GetDateTimeNullable(RolloverDateIndex, DateTimeFormatInfo);
            var lastTradingDate = serializedData.GetDateTimeNullable(LastTradingDateIndex, DateTimeFormatInfo);
            var isTwentyFourHours = serializedData.GetBool(IsTwentyFourHoursIndex);
            var marketOpenTime = serializedData.GetTimeSpanNullable(MarketOpenTimeIndex);
            var marketCloseTime = serializedData.GetTimeSpanNullable(MarketCloseTimeIndex);
            var guaranteedCharge = serializedData.GetDecimal(GuaranteedChargeIndex);
            // The guaranteed charge type and the guaranteed minimum distance type both use
            // DistanceType.
            var guaranteedChargeType = serializedData.GetEnum<DistanceType>(GuaranteedChargeTypeIndex);
            var guaranteedMinDistance = serializedData.GetDecimal(GuaranteedMinDistanceIndex);
            var guaranteedMinDistanceType = serializedData.GetEnum<DistanceType>(GuaranteedMinDistanceTypeIndex);
            var exchangeId = serializedData.GetInt(ExchangeIdIndex);
            var minMarginRequirement = serializedData.GetDecimal(MinMarginRequirementIndex);
            var settlementType = serializedData.GetEnum<SettlementType>(SettlementTypeIndex);
            // The "ubs" field carries JSON text, which FromJson turns into a list of
            // UnderlyingBreakDto; that result is passed to MarketDto as is.
            var underlyingBreaks = serializedData.GetNewValue(UnderlyingBreaksIndex).FromJson<List<UnderlyingBreakDto>>();
            // The price id is the only value read as long; every other id here is an int.
            var priceId = serializedData.GetLong(PriceIdIndex);
            var priceMarketId = serializedData.GetInt(PriceMarketIdIndex);
            var priceBid = serializedData.GetDecimal(PriceBidIndex);
            var priceAsk = serializedData.GetDecimal(PriceAskIndex);
            var priceHigh = serializedData.GetDecimal(PriceHighIndex);
            var priceLow = serializedData.GetDecimal(PriceLowIndex);
            var priceChangeOnDay = serializedData.GetDecimal(PriceChangeOnDayIndex);
            var priceChangeOnDayPercentage = serializedData.GetDecimal(PriceChangeOnDayPercentageIndex);
            var priceStateIndicative = serializedData.GetBool(PriceStateIndicativeIndex);
            var priceStateFast = serializedData.GetBool(PriceStateFastIndex);
            var priceStateWide = serializedData.GetBool(PriceStateWideIndex);
            var priceStateStale = serializedData.GetBool(PriceStateStaleIndex);
            var priceStateMisconfigured = serializedData.GetBool(PriceStateMisconfiguredIndex);
            var priceStateUnavailable = serializedData.GetBool(PriceStateUnavailableIndex);
            // All six flags are bool, so a swapped argument would still compile and mislabel a
            // state; keep this order in step with the MarketPriceStateDto constructor.
            var marketPriceState = new MarketPriceStateDto(
                priceStateIndicative,
                priceStateFast,
                priceStateWide,
                priceStateStale,
                priceStateMisconfigured,
                priceStateUnavailable
            );
            // The price carries its own market id from "p.mid", separate from the market's id at
            // "id", plus the state built above.
            var price = new MarketPriceDto
            (
                priceId,
                priceMarketId,
                priceBid,
                priceAsk,
                priceHigh,
                priceLow,
                priceChangeOnDay,
                priceChangeOnDayPercentage,
                marketPriceState
            );

            // Its place after the price is only layout; index 55 makes it the last field in
            // FieldNames.
            var expiryDate = serializedData.GetDateTimeNullable(ExpiryDateIndex, DateTimeFormatInfo);

            // This positional constructor has runs of same-typed neighbours (decimals, bools,
            // dates), where a swap compiles silently; keep the argument order in step with
            // MarketDto's parameters.
            var data = new MarketDto(
                id,
                name,
                marketType,
                lifecycleType,
                underlyingType,
                currencyId,
                decimalPlaces,
                maxStake,
                minStake,
                ourSizeLong,
                ourSizeShort,
                ourSizeLongFast,
                ourSizeShortFast,
                betPer,
                tradeViaApi,
                marketStatus,
                allowSimpleOrders,
                allowContingentOrders,
                allowTrailingOrders,
                allowGuaranteedOrders,
                basisOfExpiry,
                basisOfLastTrading,
                rolloverDate,
                lastTradingDate,
                isTwentyFourHours,
                marketOpenTime,
                marketCloseTime,
                guaranteedCharge,
                guaranteedChargeType,
                guaranteedMinDistance,
                guaranteedMinDistanceType,
                exchangeId,
                minMarginRequirement,
                settlementType,
                underlyingBreaks,
                price,
                expiryDate);

            // The DTO and the raw update both go to the inherited GetMessage, whose result is
            // returned unchanged.
            return this.GetMessage(data, serializedData);
        }

        public override string[] FieldNames
        {
            get
            {
                // Standard names first, then the 50 market keys in index order; a new list and
                // array are built on each read of the property.
                var fieldNames = this.GetStandardFieldNames();
                fieldNames.Add(Id);
                fieldNames.Add(Name);
                fieldNames.Add(MarketType);
                fieldNames.Add(LifecycleType);
                fieldNames.Add(UnderlyingType);
                fieldNames.Add(CurrencyId);
                fieldNames.Add(DecimalPlaces);
                fieldNames.Add(MaxStake);
                fieldNames.Add(MinStake);
                fieldNames.Add(OurSizeLong);
                fieldNames.Add(OurSizeShort);
                fieldNames.Add(OurSizeLongFast);
                fieldNames.Add(OurSizeShortFast);
                fieldNames.Add(BetPer);
                fieldNames.Add(TradeViaApi);
                fieldNames.Add(MarketStatus);
                fieldNames.Add(AllowSimpleOrders);
                fieldNames.Add(AllowContingentOrders);
                fieldNames.Add(AllowTrailingOrders);
                fieldNames.Add(AllowGuaranteedOrders);
                fieldNames.Add(BasisOfExpiry);
                fieldNames.Add(BasisOfLastTrading);
                fieldNames.Add(RolloverDate);
                fieldNames.Add(LastTradingDate);
                fieldNames.Add(IsTwentyFourHours);
                fieldNames.Add(MarketOpenTime);
                fieldNames.Add(MarketCloseTime);
                fieldNames.Add(GuaranteedCharge);
                fieldNames.Add(GuaranteedChargeType);
                fieldNames.Add(GuaranteedMinDistance);
                fieldNames.Add(GuaranteedMinDistanceType);
                fieldNames.Add(ExchangeId);
                fieldNames.Add(MinMarginRequirement);
                fieldNames.Add(SettlementType);
                fieldNames.Add(UnderlyingBreaks);
                fieldNames.Add(PriceId);
                fieldNames.Add(PriceMarketId);
                fieldNames.Add(PriceBid);
                fieldNames.Add(PriceAsk);
                fieldNames.Add(PriceHigh);
                fieldNames.Add(PriceLow);
                fieldNames.Add(PriceChangeOnDay);
                fieldNames.Add(PriceChangeOnDayPercentage);
                // The six price-state flags follow the price values, matching indices 49–54.
                fieldNames.Add(PriceStateIndicative);
                fieldNames.Add(PriceStateFast);
                fieldNames.Add(PriceStateWide);
                fieldNames.Add(PriceStateStale);
                fieldNames.Add(PriceStateMisconfigured);
                fieldNames.Add(PriceStateUnavailable);
                // ExpiryDate is appended last to match index 55; fields added after it leave every
                // existing index valid.
                fieldNames.Add(ExpiryDate);
                return fieldNames.ToArray();
            }
        }

        #endregion
    }
}
