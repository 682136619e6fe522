/*
 * Converts Lightstreamer update rows into market summary and order-cancelling response objects.
 * Each deserializer pairs a wire field name constant with an index constant, and the indexes start
 * at 6 and rise by one in the same order as the names. FieldNames appends those names after the
 * names from GetStandardFieldNames, so the subscription asks for fields in the order GetData reads
 * them back by index. GetData reads each value with a typed reader, builds the nested objects from
 * the inside out, and wraps the finished object through GetMessage together with the raw update.
 * Adding, removing or reordering a field means changing the name constant, the index chain,
 * FieldNames and GetData together.
 */
#pragma warning disable 1591
using System.Linq;
using System.Globalization;
using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace  Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
	/// <summary>
	/// Reads a market row into a MarketSummaryDto that holds a nested MarketPriceSummaryDto, which
	/// in turn holds a MarketPriceStateDto.
	/// </summary>
	internal  class MarketSummaryDeserializer : Deserializer<MarketSummaryDto>
	{
		/// <summary>
		/// Wire field names. A shared dotted prefix marks fields of a nested object: the "p." names
		/// feed the price summary, and the "p.s." names feed its state flags.
		/// </summary>
		protected const string Id = "id";
		protected const string Name = "n";
		protected const string DecimalPlaces = "dp";
		protected const string BetPer = "bp";
		protected const string TradeViaApi = "tva";
		protected const string MarketStatus = "ms";
		protected const string ExchangeId = "eid";
		protected const string MarketType = "mt";
		protected const string SettlementType = "st";
		protected const string PriceId = "p.id";
		protected const string PriceBid = "p.b";
		protected const string PriceAsk = "p.a";
		protected const string PriceChangeOnDay = "p.cod";
		protected const string PriceChangeOnDayPercentage = "p.codp";
		protected const string PriceStateIndicative = "p.s.i";
		protected const string PriceStateFast = "p.s.f";
		protected const string PriceStateWide = "p.s.w";
		protected const string PriceStateStale = "p.s.s";
		protected const string PriceStateMisconfigured = "p.s.m";
		protected const string PriceStateUnavailable = "p.s.u";

		/// <summary>
		/// Each index is the previous one plus one, so Id is 6, PriceId is 15 and
		/// PriceStateUnavailable is 25. Inserting a field in the middle shifts every later index,
		/// and FieldNames must then list the new name at the matching place.
		/// </summary>
		protected const int IdIndex = 6;
		protected const int NameIndex = IdIndex + 1;
		protected const int DecimalPlacesIndex = NameIndex + 1;
		protected const int BetPerIndex = DecimalPlacesIndex + 1;
		protected const int TradeViaApiIndex = BetPerIndex + 1;
		protected const int MarketStatusIndex = TradeViaApiIndex + 1;
		protected const int ExchangeIdIndex = MarketStatusIndex + 1;
		protected const int MarketTypeIndex = ExchangeIdIndex + 1;
		protected const int SettlementTypeIndex = MarketTypeIndex + 1;
		protected const int PriceIdIndex = SettlementTypeIndex + 1;
		protected const int PriceBidIndex = PriceIdIndex + 1;
		protected const int PriceAskIndex = PriceBidIndex + 1;
		protected const int PriceChangeOnDayIndex = PriceAskIndex + 1;
		protected const int PriceChangeOnDayPercentageIndex = PriceChangeOnDayIndex + 1;
		protected const int PriceStateIndicativeIndex = PriceChangeOnDayPercentageIndex + 1;
		protected const int PriceStateFastIndex = PriceStateIndicativeIndex + 1;
		protected const int PriceStateWideIndex = PriceStateFastIndex + 1;
		protected const int PriceStateStaleIndex = PriceStateWideIndex + 1;
		protected const int PriceStateMisconfiguredIndex = PriceStateStaleIndex + 1;
		protected const int PriceStateUnavailableIndex = PriceStateMisconfiguredIndex + 1;

		/// <summary>
		/// Uses only non-nullable readers, so every field here yields a plain value rather than
		/// null. The header fields come first, then the price fields in the same order as the index
		/// chain.
		/// </summary>
		public override LightstreamerMessage<MarketSummaryDto> GetData(IUpdateInfo serializedData)
		{
			var id = serializedData.GetInt(IdIndex); // hard mandatory field
			var name = serializedData.GetNewValue(NameIndex); // hard mandatory field
			var decimalPlaces = serializedData.GetInt(DecimalPlacesIndex); // soft mandatory field
			var betPer = serializedData.GetDecimal(BetPerIndex); // hard mandatory field
			var tradeViaApi = serializedData.GetBool(TradeViaApiIndex); // soft mandatory field
			var marketStatus = serializedData.GetEnum<MarketStatus>(MarketStatusIndex); // soft mandatory field
			var exchangeId = serializedData.GetInt(ExchangeIdIndex); // soft mandatory field
			var marketType = serializedData.GetEnum<ProductType>(MarketTypeIndex); // soft mandatory field
			var settlementType = serializedData.GetEnum<SettlementType>(SettlementTypeIndex); // soft mandatory field

			var priceId = serializedData.GetLong(PriceIdIndex); // hard mandatory field
			var priceBid = serializedData.GetDecimal(PriceBidIndex); // soft mandatory field
			var priceAsk = serializedData.GetDecimal(PriceAskIndex); // soft mandatory field
			var priceChangeOnDay = serializedData.GetDecimal(PriceChangeOnDayIndex); // soft mandatory field
			var priceChangeOnDayPercentage = serializedData.GetDecimal(PriceChangeOnDayPercentageIndex); // soft mandatory field
			var priceStateIndicative = serializedData.GetBool(PriceStateIndicativeIndex); // soft mandatory field
			var priceStateFast = serializedData.GetBool(PriceStateFastIndex); // soft mandatory field
			var priceStateWide = serializedData.GetBool(PriceStateWideIndex); // soft mandatory field
			var priceStateStale = serializedData.GetBool(PriceStateStaleIndex); // soft mandatory field
			var priceStateMisconfigured = serializedData.GetBool(PriceStateMisconfiguredIndex); // soft mandatory field
			var priceStateUnavailable = serializedData.GetBool(PriceStateUnavailableIndex); // soft mandatory field

			// Objects are built from the inside out, because each constructor takes the one built
			// before it: state flags first, then the price summary, then the market summary.
			var priceState = new MarketPriceStateDto(priceStateIndicative, priceStateFast, priceStateWide, priceStateStale, priceStateMisconfigured, priceStateUnavailable);
			var price = new MarketPriceSummaryDto(priceId, priceBid, priceAsk, priceChangeOnDay, priceChangeOnDayPercentage, priceState);
			var data = new MarketSummaryDto(id, name, decimalPlaces, betPer, tradeViaApi, marketStatus, exchangeId, marketType, settlementType, price);
			// GetMessage receives the raw update as well as the built object, so the message can
			// carry data from the update beyond the market fields.
			var result = GetMessage(data, serializedData);
			return result;
		}

		/// <summary>
		/// A new list is built on every read: the standard names first, then the 20 market names.
		/// The position of each name must match its index constant, or GetData will read the wrong
		/// column.
		/// </summary>
		public override string[] FieldNames
		{
			get
			{
				var fieldNames = GetStandardFieldNames();
				fieldNames.Add(Id);
				fieldNames.Add(Name);
				fieldNames.Add(DecimalPlaces);
				fieldNames.Add(BetPer);
				fieldNames.Add(TradeViaApi);
				fieldNames.Add(MarketStatus);
				fieldNames.Add(ExchangeId);
				fieldNames.Add(MarketType);
				fieldNames.Add(SettlementType);
				fieldNames.Add(PriceId);
				fieldNames.Add(PriceBid);
				fieldNames.Add(PriceAsk);
				fieldNames.Add(PriceChangeOnDay);
				fieldNames.Add(PriceChangeOnDayPercentage);
				fieldNames.Add(PriceStateIndicative);
				fieldNames.Add(PriceStateFast);
				fieldNames.Add(PriceStateWide);
				fieldNames.Add(PriceStateStale);
				fieldNames.Add(PriceStateMisconfigured);
				fieldNames.Add(PriceStateUnavailable);
				return fieldNames.ToArray();
			}
		}
		private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();


	}

	/// <summary>
	/// Reads the reply to an order cancel request. The header fields are always read, while the
	/// "co." fields become a CancelledOrderDto only when all of its required values arrived.
	/// </summary>
	internal  class OrderCancellingResponseDeserializer : Deserializer<OrderCancellingResponseDto>
	{
		/// <summary>
		/// As in the market deserializer, the "co." prefix groups the fields of the nested
		/// cancelled order.
		/// </summary>
		protected const string RequestId = "rid";
		protected const string MarketId = "mid";
		protected const string MarketName = "mn";
		protected const string RejectionReason = "rr";
		protected const string CancelledOrderInstructionIdentifierSurrogateId = "co.iid.sid";
		protected const string CancelledOrderOrderType = "co.ot";
		protected const string CancelledOrderQuantity = "co.q";
		protected const string CancelledOrderTriggerPrice = "co.tp";
		protected const string CancelledOrderStatus = "co.s";
		protected const string CancelledOrderLinkedTradeInstructionIdentifierSurrogateId = "co.ltiid.sid";
		protected const string CancelledOrderCurrencyId = "co.cid";
		protected const string CancelledOrderLevel = "co.l";
		protected const string CancelledOrderContingentStopDistance = "co.csd";
		protected const string CancelledOrderContingentLimitDistance = "co.cld";
		protected const string CancelledOrderTrailingStep = "co.ts";
		protected const string CancelledOrderTriggeringTime = "co.tt";
		protected const string CancelledOrderIsGuaranteed = "co.ig";
		protected const string CancelledOrderContingentIsGuaranteedStop = "co.cigs";
		protected const string CancelledOrderReference = "co.r";
		protected const string CancelledOrderExpiryDateTime = "co.edt";
		protected const string CancelledOrderDistance = "co.d";

		/// <summary>
		/// The 21 indexes run from 6 for RequestId to 26 for CancelledOrderDistance. They must stay
		/// in the same order as the names added in FieldNames.
		/// </summary>
		protected const int RequestIdIndex = 6;
		protected const int MarketIdIndex = RequestIdIndex + 1;
		protected const int MarketNameIndex = MarketIdIndex + 1;
		protected const int RejectionReasonIndex = MarketNameIndex + 1;
		protected const int CancelledOrderInstructionIdentifierSurrogateIdIndex = RejectionReasonIndex + 1;
		protected const int CancelledOrderOrderTypeIndex = CancelledOrderInstructionIdentifierSurrogateIdIndex + 1;
		protected const int CancelledOrderQuantityIndex = CancelledOrderOrderTypeIndex + 1;
		protected const int CancelledOrderTriggerPriceIndex = CancelledOrderQuantityIndex + 1;
		protected const int CancelledOrderStatusIndex = CancelledOrderTriggerPriceIndex + 1;
		protected const int CancelledOrderLinkedTradeInstructionIdentifierSurrogateIdIndex = CancelledOrderStatusIndex + 1;
		protected const int CancelledOrderCurrencyIdIndex = CancelledOrderLinkedTradeInstructionIdentifierSurrogateIdIndex + 1;
		protected const int CancelledOrderLevelIndex = CancelledOrderCurrencyIdIndex + 1;
		protected const int CancelledOrderContingentStopDistanceIndex = CancelledOrderLevelIndex + 1;
		protected const int CancelledOrderContingentLimitDistanceIndex = CancelledOrderContingentStopDistanceIndex + 1;
		protected const int CancelledOrderTrailingStepIndex = CancelledOrderContingentLimitDistanceIndex + 1;
		protected const int CancelledOrderTriggeringTimeIndex = CancelledOrderTrailingStepIndex + 1;
		protected const int CancelledOrderIsGuaranteedIndex = CancelledOrderTriggeringTimeIndex + 1;
		protected const int CancelledOrderContingentIsGuaranteedStopIndex = CancelledOrderIsGuaranteedIndex + 1;
		protected const int CancelledOrderReferenceIndex = CancelledOrderContingentIsGuaranteedStopIndex + 1;
		protected const int CancelledOrderExpiryDateTimeIndex = CancelledOrderReferenceIndex + 1;
		protected const int CancelledOrderDistanceIndex = CancelledOrderExpiryDateTimeIndex + 1;

		/// <summary>
		/// The header fields use non-nullable readers. Every cancelled-order field uses a nullable
		/// reader, so an absent value becomes null instead of stopping the whole response from
		/// being built.
		/// </summary>
		public override LightstreamerMessage<OrderCancellingResponseDto> GetData(IUpdateInfo serializedData)
		{
			var requestId = serializedData.GetGuid(RequestIdIndex); // hard mandatory field
			var marketId = serializedData.GetInt(MarketIdIndex); // hard mandatory field
			var marketName = serializedData.GetNewValue(MarketNameIndex); // soft mandatory field
			var rejectionReason = serializedData.GetEnum<OrderRejectionReason>(RejectionReasonIndex); // soft mandatory field

			var cancelledOrderInstructionIdentifierSurrogateId = serializedData.GetLongNullable(CancelledOrderInstructionIdentifierSurrogateIdIndex); // hard mandatory field

			// The identifier object is created only when a surrogate id is present. Otherwise it
			// stays null, and that null alone is enough to make the whole cancelled order null
			// below.
			var cancelledOrderInstructionIdentifier = cancelledOrderInstructionIdentifierSurrogateId != null ? new InstructionIdentifierDto(cancelledOrderInstructionIdentifierSurrogateId.Value) : null;

			var cancelledOrderOrderType = serializedData.GetEnumNullable<OrderType>(CancelledOrderOrderTypeIndex); // soft mandatory field
			var cancelledOrderQuantity = serializedData.GetDecimalNullable(CancelledOrderQuantityIndex); // soft mandatory field
			var cancelledOrderTriggerPrice = serializedData.GetDecimalNullable(CancelledOrderTriggerPriceIndex); // soft mandatory field
			var cancelledOrderStatus = serializedData.GetEnumNullable<OrderStatus>(CancelledOrderStatusIndex); // soft mandatory field

			var cancelledOrderLinkedTradeInstructionIdentifierSurrogateId = serializedData.GetLongNullable(CancelledOrderLinkedTradeInstructionIdentifierSurrogateIdIndex);

			// The linked trade identifier is optional. When it is null, it is still passed to
			// CancelledOrderDto and does not stop the cancelled order from being built.
			var cancelledOrderLinkedTradeInstructionIdentifier = cancelledOrderLinkedTradeInstructionIdentifierSurrogateId != null ? new InstructionIdentifierDto(cancelledOrderLinkedTradeInstructionIdentifierSurrogateId.Value) : null;

			var cancelledOrderCurrencyId = serializedData.GetIntNullable(CancelledOrderCurrencyIdIndex); // soft mandatory field
			var cancelledOrderLevel = serializedData.GetDecimalNullable(CancelledOrderLevelIndex); // soft mandatory field
			var cancelledOrderContingentStopDistance = serializedData.GetDecimalNullable(CancelledOrderContingentStopDistanceIndex);
			var cancelledOrderContingentLimitDistance = serializedData.GetDecimalNullable(CancelledOrderContingentLimitDistanceIndex);
			var cancelledOrderTrailingStep = serializedData.GetDecimalNullable(CancelledOrderTrailingStepIndex);
			// Both date fields are parsed with the class's static DateTimeFormatInfo, so parsing
			// does not depend on the culture of the running machine.
			var cancelledOrderTriggeringTime = serializedData.GetDateTimeNullable(CancelledOrderTriggeringTimeIndex, DateTimeFormatInfo);
			var cancelledOrderIsGuaranteed = serializedData.GetBoolNullable(CancelledOrderIsGuaranteedIndex); // soft mandatory field
			var cancelledOrderContingentIsGuaranteedStop = serializedData.GetBoolNullable(CancelledOrderContingentIsGuaranteedStopIndex); // soft mandatory field
			// The reference is read as a raw string. A null here blocks the cancelled order just
			// as a missing numeric value does.
			var cancelledOrderReference = serializedData.GetNewValue(CancelledOrderReferenceIndex); // soft mandatory field
			var cancelledOrderExpiryDateTime = serializedData.GetDateTimeNullable(CancelledOrderExpiryDateTimeIndex, DateTimeFormatInfo);
			var cancelledOrderDistance = serializedData.GetDecimalNullable(CancelledOrderDistanceIndex); // soft mandatory field

			// The cancelled order is built only when all eleven required values are non-null:
			// identifier, order type, quantity, trigger price, status, currency, level, both
			// guarantee flags, reference and distance. The linked identifier, stop distance, limit
			// distance, trailing step, triggering time and expiry may be null and are passed
			// through unchanged. For example, if only the quantity is absent, cancelledOrder is
			// null even though the other ten values arrived.
			var cancelledOrder = cancelledOrderInstructionIdentifier != null && cancelledOrderOrderType != null && cancelledOrderQuantity != null && cancelledOrderTriggerPrice != null && cancelledOrderStatus != null && cancelledOrderCurrencyId != null && cancelledOrderLevel != null && cancelledOrderIsGuaranteed != null && cancelledOrderContingentIsGuaranteedStop != null && cancelledOrderReference != null && cancelledOrderDistance != null ? new CancelledOrderDto(cancelledOrderInstructionIdentifier, cancelledOrderOrderType.Value, cancelledOrderQuantity.Value, cancelledOrderTriggerPrice.Value, cancelledOrderStatus.Value, cancelledOrderLinkedTradeInstructionIdentifier, cancelledOrderCurrencyId.Value, cancelledOrderLevel.Value, cancelledOrderContingentStopDistance, cancelledOrderContingentLimitDistance, cancelledOrderTrailingStep, cancelledOrderTriggeringTime, cancelledOrderIsGuaranteed.Value, cancelledOrderContingentIsGuaranteedStop.Value, cancelledOrderReference, cancelledOrderExpiryDateTime, cancelledOrderDistance.Value) : null;
			// The response is created whether or not the cancelled order could be built, so a
			// reply with no cancelled-order fields still yields a message with a null cancelled
			// order.
			var data = new OrderCancellingResponseDto(requestId, marketId, marketName, rejectionReason, cancelledOrder);
			var result = GetMessage(data, serializedData);
			return result;
		}

		/// <summary>
		/// Lists the standard names first and then the 21 cancel-response names in index order. The
		/// "co." names must keep the positions that GetData expects.
		/// </summary>
		public override string[] FieldNames
		{
			get
			{
				var fieldNames = GetStandardFieldNames();
				fieldNames.Add(RequestId);
				fieldNames.Add(MarketId);
				fieldNames.Add(MarketName);
				fieldNames.Add(RejectionReason);
				fieldNames.Add(CancelledOrderInstructionIdentifierSurrogateId);
				fieldNames.Add(CancelledOrderOrderType);
				fieldNames.Add(CancelledOrderQuantity);
				fieldNames.Add(CancelledOrderTriggerPrice);
				fieldNames.Add(CancelledOrderStatus);
				fieldNames.Add(CancelledOrderLinkedTradeInstructionIdentifierSurrogateId);
				fieldNames.Add(CancelledOrderCurrencyId);
				fieldNames.Add(CancelledOrderLevel);
				fieldNames.Add(CancelledOrderContingentStopDistance);
				fieldNames.Add(CancelledOrderContingentLimitDistance);
				fieldNames.Add(CancelledOrderTrailingStep);
				fieldNames.Add(CancelledOrderTriggeringTime);
				fieldNames.Add(CancelledOrderIsGuaranteed);
				fieldNames.Add(CancelledOrderContingentIsGuaranteedStop);
				fieldNames.Add(CancelledOrderReference);
				fieldNames.Add(CancelledOrderExpiryDateTime);
				fieldNames.Add(CancelledOrderDistance);
				return fieldNames.ToArray();
			}
		}
		/// <summary>
		/// A new DateTimeFormatInfo holds culture-independent formats, and this static instance is
		/// shared by every GetData call in this class.
		/// </summary>
		private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();


	}
}
#pragma warning restore 1591
