/*
 * Turns one Lightstreamer update into a TradeBookingResponseDto and supplies the field names to
 * subscribe with. FieldNames appends this class's short keys after the standard names, and GetData
 * reads each value back through an index constant, so the string keys and the indices are two
 * parallel tables that must stay in the same order. The opened trade is assembled from its "ot."
 * fields only when they are all present, and the opened orders and closed trades arrive as JSON
 * text.
 */
using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Extensions;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Model.v001.Booking;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
    internal class TradeBookingResponseDeserializer : Deserializer<TradeBookingResponseDto>
    {
        /// <summary>
        /// Dotted keys such as "ot.q" are flattened members of the nested opened trade, while "oos"
        /// and "cts" each carry a whole list as JSON.
        /// </summary>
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

        /// <summary>
        /// Each index is the position of its key in FieldNames: "rid", the first key appended after
        /// the standard names, sits at 6, so "cts", the fourteenth, lands at 6 + 13 = 19.
        /// </summary>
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

        /// <summary>
        /// Culture-independent format info handed to the expiry reader, so that parsing does not
        /// follow the thread's current culture.
        /// </summary>
        private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();

        public override LightstreamerMessage<TradeBookingResponseDto> GetData(IUpdateInfo serializedData)
        {
            var requestId = serializedData.GetGuid(RequestIdIndex);
            var marketId = serializedData.GetInt(MarketIdIndex);
            var marketName = serializedData.GetNewValue(MarketNameIndex);
            var rejectionReason = serializedData.GetEnum<TradeRejectionReason>(RejectionReasonIndex);

            // The opened-trade fields use nullable getters, unlike the request, market and
            // rejection fields above.
            var openedTradeInstructionIdentifierSurrogateId = serializedData.GetLongNullable(OpenedTradeInstructionIdentifierSurrogateIdIndex);
            InstructionIdentifierDto openedTradeInstructionIdentifier = openedTradeInstructionIdentifierSurrogateId.HasValue ? new InstructionIdentifierDto(openedTradeInstructionIdentifierSurrogateId.Value) : null;
            var openedTradeQuantity = serializedData.GetDecimalNullable(OpenedTradeQuantityIndex);
            var openedTradeNewOpenQuantity = serializedData.GetDecimalNullable(OpenedTradeNewOpenQuantityIndex);
            var openedTradeCurrencyId = serializedData.GetIntNullable(OpenedTradeCurrencyIdIndex);
            var openedTradeTradePrice = serializedData.GetDecimalNullable(OpenedTradeTradePriceIndex);
            var openedTradeRequestedPrice = serializedData.GetDecimalNullable(OpenedTradeRequestedPriceIndex);
            var openedTradeReference = serializedData.GetNewValue(OpenedTradeReferenceIndex);
            var openedTradeMarketExpiry = serializedData.GetDateTimeNullable(OpenedTradeMarketExpiryIndex, DateTimeFormatInfo);
            // The trade is built only when the identifier, both quantities, the currency, both
            // prices and the reference are all present; if any one is missing, the whole trade is
            // null rather than partly filled. Market expiry is not part of the check, so a trade
            // without an expiry is still built.
            OpenedTradeDto openedTrade = (openedTradeInstructionIdentifier != null && openedTradeQuantity.HasValue && openedTradeNewOpenQuantity.HasValue && openedTradeCurrencyId.HasValue && openedTradeTradePrice.HasValue && openedTradeRequestedPrice.HasValue && openedTradeReference != null) ? new OpenedTradeDto(openedTradeInstructionIdentifier, openedTradeQuantity.Value, openedTradeNewOpenQuantity.Value, openedTradeCurrencyId.Value, openedTradeTradePrice.Value, openedTradeRequestedPrice.Value, openedTradeReference, openedTradeMarketExpiry) : null;

            // What an empty or missing list value yields depends on FromJson.
            var openedOrders = serializedData.GetNewValue(OpenedOrdersIndex).FromJson<List<OpenedOrderDto>>();
            var closedTrades = serializedData.GetNewValue(ClosedTradesIndex).FromJson<List<ClosedTradeDto>>();
            var data = new TradeBookingResponseDto(requestId, marketId, marketName, rejectionReason, openedTrade, openedOrders, closedTrades);

            // GetMessage combines the DTO with the raw update into the returned message.
            return GetMessage(data, serializedData);
        }

        public override string[] FieldNames
        {
            get
            {
                // Keys must be appended in the order of their index constants; inserting one
                // shifts every later index.
                var result = GetStandardFieldNames();
                result.Add(RequestId);
                result.Add(MarketId);
                result.Add(MarketName);
                result.Add(RejectionReason);
                result.Add(OpenedTradeInstructionIdentifierSurrogateId);
                result.Add(OpenedTradeQuantity);
                result.Add(OpenedTradeNewOpenQuantity);
                result.Add(OpenedTradeCurrencyId);
                result.Add(OpenedTradeTradePrice);
                result.Add(OpenedTradeRequestedPrice);
                result.Add(OpenedTradeReference);
                result.Add(OpenedTradeMarketExpiry);
                result.Add(OpenedOrders);
                result.Add(ClosedTrades);
                return result.ToArray();
            }
        }
    }
}
