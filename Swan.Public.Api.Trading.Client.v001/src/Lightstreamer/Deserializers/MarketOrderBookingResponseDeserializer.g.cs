using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Extensions;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Model.v001.Booking;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
    internal class MarketOrderBookingResponseDeserializer : Deserializer<MarketOrderBookingResponseDto>
    {
        protected const string RequestId = "rid";

        protected const string MarketId = "mid";

        protected const string MarketName = "mn";

        protected const string RejectionReason = "rr";

        protected const string OpenedTradeInstructionIdentifierSurrogateId = "ot.iid.sid";

        protected const string OpenedTradeQuantity = "ot.q";

        protected const string OpenedTradeNewOpenQuantity = "ot.noq";

        protected const string OpenedTradeCurrencyId = "ot.cid";

        protected const string OpenedTradeTradePrice = "ot.tp";

        protected const string OpenedTradeRequestedPrice = "ot.rp";

        protected const string OpenedTradeReference = "ot.r";

        protected const string OpenedTradeMarketExpiry = "ot.me";

        protected const string OpenedOrders = "oos";

        protected const string ClosedTrades = "cts";

        protected const int RequestIdIndex = 6;

        protected const int MarketIdIndex = 7;

        protected const int MarketNameIndex = 8;

        protected const int RejectionReasonIndex = 9;

        protected const int OpenedTradeInstructionIdentifierSurrogateIdIndex = 10;

        protected const int OpenedTradeQuantityIndex = 11;

        protected const int OpenedTradeNewOpenQuantityIndex = 12;

        protected const int OpenedTradeCurrencyIdIndex = 13;

        protected const int OpenedTradeTradePriceIndex = 14;

        protected const int OpenedTradeRequestedPriceIndex = 15;

        protected const int OpenedTradeReferenceIndex = 16;

        protected const int OpenedTradeMarketExpiryIndex = 17;

        protected const int OpenedOrdersIndex = 18;

        protected const int ClosedTradesIndex = 19;

        private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();

        public override LightstreamerMessage<MarketOrderBookingResponseDto> GetData(IUpdateInfo serializedData)
        {
            var requestId = serializedData.GetGuid(RequestIdIndex);
            var marketId = serializedData.GetInt(MarketIdIndex);
            var marketName = serializedData.GetNewValue(MarketNameIndex);
            var rejectionReason = serializedData.GetEnum<MarketOrderRejectionReason>(RejectionReasonIndex);
            var openedTradeInstructionIdentifierSurrogateId = serializedData.GetLongNullable(OpenedTradeInstructionIdentifierSurrogateIdIndex);
            var openedTradeInstructionIdentifier = openedTradeInstructionIdentifierSurrogateId == null ? null : new InstructionIdentifierDto(openedTradeInstructionIdentifierSurrogateId.Value);
            var openedTradeQuantity = serializedData.GetDecimalNullable(OpenedTradeQuantityIndex);
            var openedTradeNewOpenQuantity = serializedData.GetDecimalNullable(OpenedTradeNewOpenQuantityIndex);
            var openedTradeCurrencyId = serializedData.GetIntNullable(OpenedTradeCurrencyIdIndex);
            var openedTradeTradePrice = serializedData.GetDecimalNullable(OpenedTradeTradePriceIndex);
            var openedTradeRequestedPrice = serializedData.GetDecimalNullable(OpenedTradeRequestedPriceIndex);
            var openedTradeReference = serializedData.GetNewValue(OpenedTradeReferenceIndex);
            var openedTradeMarketExpiry = serializedData.GetDateTimeNullable(OpenedTradeMarketExpiryIndex, DateTimeFormatInfo);
            var openedTrade = openedTradeInstructionIdentifier != null && openedTradeQuantity != null && openedTradeNewOpenQuantity != null && openedTradeCurrencyId != null && openedTradeTradePrice != null && openedTradeRequestedPrice != null && openedTradeReference != null ? new OpenedTradeDto(openedTradeInstructionIdentifier, openedTradeQuantity.Value, openedTradeNewOpenQuantity.Value, openedTradeCurrencyId.Value, openedTradeTradePrice.Value, openedTradeRequestedPrice.Value, openedTradeReference, openedTradeMarketExpiry) : null;
            var openedOrders = serializedData.GetNewValue(OpenedOrdersIndex).FromJson<List<OpenedOrderDto>>();
            var closedTrades = serializedData.GetNewValue(ClosedTradesIndex).FromJson<List<ClosedTradeDto>>();
            var data = new MarketOrderBookingResponseDto(requestId, marketId, marketName, rejectionReason, openedTrade, openedOrders, closedTrades);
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
                fieldNames.Add(OpenedTradeInstructionIdentifierSurrogateId);
                fieldNames.Add(OpenedTradeQuantity);
                fieldNames.Add(OpenedTradeNewOpenQuantity);
                fieldNames.Add(OpenedTradeCurrencyId);
                fieldNames.Add(OpenedTradeTradePrice);
                fieldNames.Add(OpenedTradeRequestedPrice);
                fieldNames.Add(OpenedTradeReference);
                fieldNames.Add(OpenedTradeMarketExpiry);
                fieldNames.Add(OpenedOrders);
                fieldNames.Add(ClosedTrades);
                return fieldNames.ToArray();
            }
        }
    }
}
