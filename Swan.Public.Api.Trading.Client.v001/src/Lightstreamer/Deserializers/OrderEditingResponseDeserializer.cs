/*
 * Turns one streamed Lightstreamer update about an order edit into an OrderEditingResponseDto.
 * FieldNames gives the subscription its field list: the base class's standard names followed by
 * the short keys declared here. GetData then reads each value back by its position in that list,
 * using the index constants. The two lists must stay in step, because a value is found only by its
 * position. The edited order itself is optional and is built only when all of its required fields
 * arrived.
 */
using System.Globalization;

using Lightstreamer.DotNet.Client;

using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
	internal class OrderEditingResponseDeserializer : Deserializer<OrderEditingResponseDto>
	{
		/// <summary>
		/// Short wire keys sent as field names. Each key's position in FieldNames must equal its
		/// matching index constant below.
		/// </summary>
		protected const string RequestId = "rid";
		protected const string MarketId = "mid";
		protected const string MarketName = "mn";
		protected const string RejectionReason = "rr";
		protected const string EditedOrderInstructionIdentifierSurrogateId = "eo.iid.sid";
		protected const string EditedOrderOrderType = "eo.ot";
		protected const string EditedOrderQuantity = "eo.q";
		protected const string EditedOrderTriggerPrice = "eo.tp";
		protected const string EditedOrderStatus = "eo.s";
		protected const string EditedOrderLinkedTradeInstructionIdentifierSurrogateId = "eo.ltiid.sid";
		protected const string EditedOrderCurrencyId = "eo.cid";
		protected const string EditedOrderLevel = "eo.l";
		protected const string EditedOrderContingentStopDistance = "eo.csd";
		protected const string EditedOrderContingentLimitDistance = "eo.cld";
		protected const string EditedOrderTrailingStep = "eo.ts";
		protected const string EditedOrderTriggeringTime = "eo.tt";
		protected const string EditedOrderIsGuaranteed = "eo.ig";
		protected const string EditedOrderContingentIsGuaranteedStop = "eo.cigs";
		protected const string EditedOrderReference = "eo.r";
		protected const string EditedOrderExpiryDateTime = "eo.edt";
		protected const string EditedOrderDistance = "eo.d";

		/// <summary>
		/// Built with the parameterless constructor, so it is culture-independent. It is shared by
		/// both date fields, so parsing does not follow the machine's culture.
		/// </summary>
		private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();

		/// <summary>
		/// Positions in FieldNames start at 6, which assumes the standard names fill positions 0 to
		/// 5. Each constant is one more than the last, in the same order as the Add calls in
		/// FieldNames. Inserting a key in one list but not the other shifts every later value.
		/// </summary>
		protected const int RequestIdIndex = 6;
		protected const int MarketIdIndex = 7;
		protected const int MarketNameIndex = 8;
		protected const int RejectionReasonIndex = 9;
		protected const int EditedOrderInstructionIdentifierSurrogateIdIndex = 10;
		protected const int EditedOrderOrderTypeIndex = 11;
		protected const int EditedOrderQuantityIndex = 12;
		protected const int EditedOrderTriggerPriceIndex = 13;
		protected const int EditedOrderStatusIndex = 14;
		protected const int EditedOrderLinkedTradeInstructionIdentifierSurrogateIdIndex = 15;
		protected const int EditedOrderCurrencyIdIndex = 16;
		protected const int EditedOrderLevelIndex = 17;
		protected const int EditedOrderContingentStopDistanceIndex = 18;
		protected const int EditedOrderContingentLimitDistanceIndex = 19;
		protected const int EditedOrderTrailingStepIndex = 20;
		protected const int EditedOrderTriggeringTimeIndex = 21;
		protected const int EditedOrderIsGuaranteedIndex = 22;
		protected const int EditedOrderContingentIsGuaranteedStopIndex = 23;
		protected const int EditedOrderReferenceIndex = 24;
		protected const int EditedOrderExpiryDateTimeIndex = 25;
		protected const int EditedOrderDistanceIndex = 26;

		/// <summary>
		/// The request id, market id, market name and rejection reason are always read. Every
		/// edited-order value is read with a nullable getter, so a missing field becomes null
		/// instead of a value.
		/// </summary>
		public override LightstreamerMessage<OrderEditingResponseDto> GetData(IUpdateInfo serializedData)
		{
			var requestId = serializedData.GetGuid(RequestIdIndex);
			var marketId = serializedData.GetInt(MarketIdIndex);
			var marketName = serializedData.GetNewValue(MarketNameIndex);
			var rejectionReason = serializedData.GetEnum<OrderRejectionReason>(RejectionReasonIndex);

			var editedOrderInstructionIdentifierSurrogateId = serializedData.GetLongNullable(EditedOrderInstructionIdentifierSurrogateIdIndex);
			// The surrogate id is wrapped in an InstructionIdentifierDto only when present.
			// Otherwise the identifier stays null, which fails the completeness test below.
			var editedOrderInstructionIdentifier = editedOrderInstructionIdentifierSurrogateId != null ? new InstructionIdentifierDto(editedOrderInstructionIdentifierSurrogateId.Value) : null;
			var editedOrderOrderType = serializedData.GetEnumNullable<OrderType>(EditedOrderOrderTypeIndex);
			var editedOrderQuantity = serializedData.GetDecimalNullable(EditedOrderQuantityIndex);
			var editedOrderTriggerPrice = serializedData.GetDecimalNullable(EditedOrderTriggerPriceIndex);
			var editedOrderStatus = serializedData.GetEnumNullable<OrderStatus>(EditedOrderStatusIndex);
			var editedOrderLinkedTradeInstructionIdentifierSurrogateId = serializedData.GetLongNullable(EditedOrderLinkedTradeInstructionIdentifierSurrogateIdIndex);
			// The linked trade identifier is wrapped the same way, but it is not part of the
			// completeness test, so the edited order can carry a null link.
			var editedOrderLinkedTradeInstructionIdentifier = editedOrderLinkedTradeInstructionIdentifierSurrogateId != null ? new InstructionIdentifierDto(editedOrderLinkedTradeInstructionIdentifierSurrogateId.Value) : null;
			var editedOrderCurrencyId = serializedData.GetIntNullable(EditedOrderCurrencyIdIndex);
			var editedOrderLevel = serializedData.GetDecimalNullable(EditedOrderLevelIndex);
			var editedOrderContingentStopDistance = serializedData.GetDecimalNullable(EditedOrderContingentStopDistanceIndex);
			var editedOrderContingentLimitDistance = serializedData.GetDecimalNullable(EditedOrderContingentLimitDistanceIndex);
			var editedOrderTrailingStep = serializedData.GetDecimalNullable(EditedOrderTrailingStepIndex);
			var editedOrderTriggeringTime = serializedData.GetDateTimeNullable(EditedOrderTriggeringTimeIndex, DateTimeFormatInfo);
			var editedOrderIsGuaranteed = serializedData.GetBoolNullable(EditedOrderIsGuaranteedIndex);
			var editedOrderContingentIsGuaranteedStop = serializedData.GetBoolNullable(EditedOrderContingentIsGuaranteedStopIndex);
			var editedOrderReference = serializedData.GetNewValue(EditedOrderReferenceIndex);
			var editedOrderExpiryDateTime = serializedData.GetDateTimeNullable(EditedOrderExpiryDateTimeIndex, DateTimeFormatInfo);
			var editedOrderDistance = serializedData.GetDecimalNullable(EditedOrderDistanceIndex);
			// There are eleven required values: identifier, order type, quantity, trigger price,
			// status, currency, level, both guarantee flags, reference and distance. The edited
			// order is built only when all eleven are non-null. If any one is missing, for example
			// the quantity, editedOrder is null, while the outer response still carries the
			// request id, market and rejection reason. The linked trade id, contingent stop and
			// limit distances, trailing step, triggering time and expiry may be null without
			// blocking construction.
			var editedOrder = editedOrderInstructionIdentifier != null &&
			                  editedOrderOrderType != null &&
			                  editedOrderQuantity != null &&
			                  editedOrderTriggerPrice != null &&
			                  editedOrderStatus != null &&
			                  editedOrderCurrencyId != null &&
			                  editedOrderLevel != null &&
			                  editedOrderIsGuaranteed != null &&
			                  editedOrderContingentIsGuaranteedStop != null &&
			                  editedOrderReference != null &&
			                  editedOrderDistance != null
				? new EditedOrderDto(
					editedOrderInstructionIdentifier,
					editedOrderOrderType.Value,
					editedOrderQuantity.Value,
					editedOrderTriggerPrice.Value,
					editedOrderStatus.Value,
					editedOrderLinkedTradeInstructionIdentifier,
					editedOrderCurrencyId.Value,
					editedOrderLevel.Value,
					editedOrderContingentStopDistance,
					editedOrderContingentLimitDistance,
					editedOrderTrailingStep,
					editedOrderTriggeringTime,
					editedOrderIsGuaranteed.Value,
					editedOrderContingentIsGuaranteedStop.Value,
					editedOrderReference,
					editedOrderExpiryDateTime,
					editedOrderDistance.Value)
				: null;

			var orderEditingResponse = new OrderEditingResponseDto(
				requestId,
				marketId,
				marketName,
				rejectionReason,
				editedOrder
				);

			// The base class's GetMessage wraps the DTO together with the raw update into the
			// returned message.
			return GetMessage(orderEditingResponse, serializedData);
		}

		public override string[] FieldNames
		{
			get
			{
				// Each read builds a fresh list from the standard names and appends this type's
				// keys. The order of the Add calls must match the index constants exactly.
				var fieldNames = GetStandardFieldNames();
				fieldNames.Add(RequestId);
				fieldNames.Add(MarketId);
				fieldNames.Add(MarketName);
				fieldNames.Add(RejectionReason);
				fieldNames.Add(EditedOrderInstructionIdentifierSurrogateId);
				fieldNames.Add(EditedOrderOrderType);
				fieldNames.Add(EditedOrderQuantity);
				fieldNames.Add(EditedOrderTriggerPrice);
				fieldNames.Add(EditedOrderStatus);
				fieldNames.Add(EditedOrderLinkedTradeInstructionIdentifierSurrogateId);
				fieldNames.Add(EditedOrderCurrencyId);
				fieldNames.Add(EditedOrderLevel);
				fieldNames.Add(EditedOrderContingentStopDistance);
				fieldNames.Add(EditedOrderContingentLimitDistance);
				fieldNames.Add(EditedOrderTrailingStep);
				fieldNames.Add(EditedOrderTriggeringTime);
				fieldNames.Add(EditedOrderIsGuaranteed);
				fieldNames.Add(EditedOrderContingentIsGuaranteedStop);
				fieldNames.Add(EditedOrderReference);
				fieldNames.Add(EditedOrderExpiryDateTime);
				fieldNames.Add(EditedOrderDistance);

				return fieldNames.ToArray();
			}
		}
	}
}
