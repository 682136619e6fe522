using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Model.v001.Booking;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
    internal class OrderBookingResponseDeserializer : Deserializer<OrderBookingResponseDto>
    {
        protected const string RequestId = "rid";

        protected const string MarketId = "mid";

        protected const string MarketName = "mn";

        protected const string RejectionReason = "rr";

        protected const string OpenedOrderInstructionIdentifierSurrogateId = "oo.iid.sid";

        protected const string OpenedOrderOrderType = "oo.ot";

        protected const string OpenedOrderQuantity = "oo.q";

        protected const string OpenedOrderTriggerPrice = "oo.tp";

        protected const string OpenedOrderStatus = "oo.s";

        protected const string OpenedOrderLinkedTradeInstructionIdentifierSurrogateId = "oo.ltiid.sid";

        protected const string OpenedOrderCurrencyId = "oo.cid";

        protected const string OpenedOrderLevel = "oo.l";

        protected const string OpenedOrderContingentStopDistance = "oo.csd";

        protected const string OpenedOrderContingentLimitDistance = "oo.cld";

        protected const string OpenedOrderTrailingStep = "oo.ts";

        protected const string OpenedOrderTriggeringTime = "oo.tt";

        protected const string OpenedOrderIsGuaranteed = "oo.ig";

        protected const string OpenedOrderContingentIsGuaranteedStop = "oo.cigs";

        protected const string OpenedOrderReference = "oo.r";

        protected const string OpenedOrderExpiryDateTime = "oo.edt";

        protected const string OpenedOrderDistance = "oo.d";

        protected const int RequestIdIndex = 6;

        protected const int MarketIdIndex = 7;

        protected const int MarketNameIndex = 8;

        protected const int RejectionReasonIndex = 9;

        protected const int OpenedOrderInstructionIdentifierSurrogateIdIndex = 10;

        protected const int OpenedOrderOrderTypeIndex = 11;

        protected const int OpenedOrderQuantityIndex = 12;

        protected const int OpenedOrderTriggerPriceIndex = 13;

        protected const int OpenedOrderStatusIndex = 14;

        protected const int OpenedOrderLinkedTradeInstructionIdentifierSurrogateIdIndex = 15;

        protected const int OpenedOrderCurrencyIdIndex = 16;

        protected const int OpenedOrderLevelIndex = 17;

        protected const int OpenedOrderContingentStopDistanceIndex = 18;

        protected const int OpenedOrderContingentLimitDistanceIndex = 19;

        protected const int OpenedOrderTrailingStepIndex = 20;

        protected const int OpenedOrderTriggeringTimeIndex = 21;

        protected const int OpenedOrderIsGuaranteedIndex = 22;

        protected const int OpenedOrderContingentIsGuaranteedStopIndex = 23;

        protected const int OpenedOrderReferenceIndex = 24;

        protected const int OpenedOrderExpiryDateTimeIndex = 25;

        protected const int OpenedOrderDistanceIndex = 26;

        private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();

        public override LightstreamerMessage<OrderBookingResponseDto> GetData(IUpdateInfo serializedData)
        {
            var requestId = serializedData.GetGuid(RequestIdIndex);
            var marketId = serializedData.GetInt(MarketIdIndex);
            var marketName = serializedData.GetNewValue(MarketNameIndex);
            var rejectionReason = serializedData.GetEnum<OrderRejectionReason>(RejectionReasonIndex);
            var openedOrderInstructionIdentifierSurrogateId = serializedData.GetLongNullable(OpenedOrderInstructionIdentifierSurrogateIdIndex);
            var openedOrderInstructionIdentifier = openedOrderInstructionIdentifierSurrogateId == null ? null : new InstructionIdentifierDto(openedOrderInstructionIdentifierSurrogateId.Value);
            var openedOrderOrderType = serializedData.GetEnumNullable<OrderType>(OpenedOrderOrderTypeIndex);
            var openedOrderQuantity = serializedData.GetDecimalNullable(OpenedOrderQuantityIndex);
            var openedOrderTriggerPrice = serializedData.GetDecimalNullable(OpenedOrderTriggerPriceIndex);
            var openedOrderStatus = serializedData.GetEnumNullable<OrderStatus>(OpenedOrderStatusIndex);
            var openedOrderLinkedTradeInstructionIdentifierSurrogateId = serializedData.GetLongNullable(OpenedOrderLinkedTradeInstructionIdentifierSurrogateIdIndex);
            var openedOrderLinkedTradeInstructionIdentifier = openedOrderLinkedTradeInstructionIdentifierSurrogateId == null ? null : new InstructionIdentifierDto(openedOrderLinkedTradeInstructionIdentifierSurrogateId.Value);
            var openedOrderCurrencyId = serializedData.GetIntNullable(OpenedOrderCurrencyIdIndex);
            var openedOrderLevel = serializedData.GetDecimalNullable(OpenedOrderLevelIndex);
            var openedOrderContingentStopDistance = serializedData.GetDecimalNullable(OpenedOrderContingentStopDistanceIndex);
            var openedOrderContingentLimitDistance = serializedData.GetDecimalNullable(OpenedOrderContingentLimitDistanceIndex);
            var openedOrderTrailingStep = serializedData.GetDecimalNullable(OpenedOrderTrailingStepIndex);
            var openedOrderTriggeringTime = serializedData.GetDateTimeNullable(OpenedOrderTriggeringTimeIndex, DateTimeFormatInfo);
            var openedOrderIsGuaranteed = serializedData.GetBoolNullable(OpenedOrderIsGuaranteedIndex);
            var openedOrderContingentIsGuaranteedStop = serializedData.GetBoolNullable(OpenedOrderContingentIsGuaranteedStopIndex);
            var openedOrderReference = serializedData.GetNewValue(OpenedOrderReferenceIndex);
            var openedOrderExpiryDateTime = serializedData.GetDateTimeNullable(OpenedOrderExpiryDateTimeIndex, DateTimeFormatInfo);
            var openedOrderDistance = serializedData.GetDecimalNullable(OpenedOrderDistanceIndex);
            var openedOrder = openedOrderInstructionIdentifier != null && openedOrderOrderType != null && openedOrderQuantity != null && openedOrderTriggerPrice != null && openedOrderStatus != null && openedOrderCurrencyId != null && openedOrderLevel != null && openedOrderIsGuaranteed != null && openedOrderContingentIsGuaranteedStop != null && openedOrderReference != null && openedOrderDistance != null ? new OpenedOrderDto(openedOrderInstructionIdentifier, openedOrderOrderType.Value, openedOrderQuantity.Value, openedOrderTriggerPrice.Value, openedOrderStatus.Value, openedOrderLinkedTradeInstructionIdentifier, openedOrderCurrencyId.Value, openedOrderLevel.Value, openedOrderContingentStopDistance, openedOrderContingentLimitDistance, openedOrderTrailingStep, openedOrderTriggeringTime, openedOrderIsGuaranteed.Value, openedOrderContingentIsGuaranteedStop.Value, openedOrderReference, openedOrderExpiryDateTime, openedOrderDistance.Value) : null;
            var data = new OrderBookingResponseDto(requestId, marketId, marketName, rejectionReason, openedOrder);
            return base.GetMessage(data, serializedData);
        }

        public override string[] FieldNames
        {
            get
            {
                var fieldNames = base.GetStandardFieldNames();
                fieldNames.Add(RequestId);
                fieldNames.Add(MarketId);
                fieldNames.Add(MarketName);
                fieldNames.Add(RejectionReason);
                fieldNames.Add(OpenedOrderInstructionIdentifierSurrogateId);
                fieldNames.Add(OpenedOrderOrderType);
                fieldNames.Add(OpenedOrderQuantity);
                fieldNames.Add(OpenedOrderTriggerPrice);
                fieldNames.Add(OpenedOrderStatus);
                fieldNames.Add(OpenedOrderLinkedTradeInstructionIdentifierSurrogateId);
                fieldNames.Add(OpenedOrderCurrencyId);
                fieldNames.Add(OpenedOrderLevel);
                fieldNames.Add(OpenedOrderContingentStopDistance);
                fieldNames.Add(OpenedOrderContingentLimitDistance);
                fieldNames.Add(OpenedOrderTrailingStep);
                fieldNames.Add(OpenedOrderTriggeringTime);
                fieldNames.Add(OpenedOrderIsGuaranteed);
                fieldNames.Add(OpenedOrderContingentIsGuaranteedStop);
                fieldNames.Add(OpenedOrderReference);
                fieldNames.Add(OpenedOrderExpiryDateTime);
                fieldNames.Add(OpenedOrderDistance);
                return fieldNames.ToArray();
            }
        }
    }
}
