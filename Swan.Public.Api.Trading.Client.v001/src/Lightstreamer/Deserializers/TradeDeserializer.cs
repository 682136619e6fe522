/*
 * Turns one Lightstreamer update about a booked trade into a TradeDto and supplies the field names
 * to subscribe with. FieldNames appends fifteen short keys after the standard names, and GetData
 * reads each one back through an index constant that must equal the key's position in that list.
 * Unlike the booking response, every field here is read with a non-nullable getter, and no part of
 * the DTO is left null by this code.
 */
using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Model.v001.Booking;
using System.Globalization;
using System.Linq;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
    internal class TradeDeserializer : Deserializer<TradeDto>
    {
        /// <summary>
        /// "iid.sid" is the flattened surrogate id of the trade's instruction identifier, which
        /// GetData rebuilds into an InstructionIdentifierDto.
        /// </summary>
        protected const string InstructionIdentifierSurrogateId = "iid.sid";
        protected const string AccountId = "aid";
        protected const string TradingAccountId = "taid";
        protected const string MarketId = "mid";
        protected const string MarketName = "mn";
        protected const string Quantity = "q";
        protected const string BookingTime = "bt";
        protected const string CurrentPrice = "cp";
        protected const string OpenPnl = "op";
        protected const string CurrencyId = "cid";
        protected const string MarginRequirement = "mr";
        protected const string BookingPrice = "bp";
        protected const string HasLinkedOrders = "hlo";
        protected const string Reference = "r";
        protected const string Status = "s";

        /// <summary>
        /// The first appended key, "iid.sid", sits at 6, and "s", the fifteenth, sits at 6 + 14 =
        /// 20; adding or reordering a key means renumbering every later index.
        /// </summary>
        protected const int InstructionIdentifierSurrogateIdIndex = 6;

        protected const int AccountIdIndex = 7;

        protected const int TradingAccountIdIndex = 8;

        protected const int MarketIdIndex = 9;

        protected const int MarketNameIndex = 10;

        protected const int QuantityIndex = 11;

        protected const int BookingTimeIndex = 12;

        protected const int CurrentPriceIndex = 13;

        protected const int OpenPnlIndex = 14;

        protected const int CurrencyIdIndex = 15;

        protected const int MarginRequirementIndex = 16;

        protected const int BookingPriceIndex = 17;

        protected const int HasLinkedOrdersIndex = 18;

        protected const int ReferenceIndex = 19;

        protected const int StatusIndex = 20;

        /// <summary>
        /// Culture-independent format info handed to the booking-time reader, so that parsing does
        /// not follow the thread's current culture.
        /// </summary>
        private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();

        public override LightstreamerMessage<TradeDto> GetData(IUpdateInfo serializedData)
        {
            // Because the getter is non-nullable, the identifier is always constructed; the
            // handling of a missing value is left to the getter.
            var instructionIdentifierSurrogateId = serializedData.GetLong(InstructionIdentifierSurrogateIdIndex);
            InstructionIdentifierDto instructionIdentifier = new InstructionIdentifierDto(instructionIdentifierSurrogateId);
            var accountId = serializedData.GetInt(AccountIdIndex);
            var tradingAccountId = serializedData.GetInt(TradingAccountIdIndex);
            var marketId = serializedData.GetInt(MarketIdIndex);
            var marketName = serializedData.GetNewValue(MarketNameIndex);
            var quantity = serializedData.GetDecimal(QuantityIndex);
            var bookingTime = serializedData.GetDateTime(BookingTimeIndex, DateTimeFormatInfo);
            var currentPrice = serializedData.GetDecimal(CurrentPriceIndex);
            var openPnl = serializedData.GetDecimal(OpenPnlIndex);
            var currencyId = serializedData.GetInt(CurrencyIdIndex);
            var marginRequirement = serializedData.GetDecimal(MarginRequirementIndex);
            var bookingPrice = serializedData.GetDecimal(BookingPriceIndex);
            var hasLinkedOrders = serializedData.GetBool(HasLinkedOrdersIndex);
            var reference = serializedData.GetNewValue(ReferenceIndex);
            var status = serializedData.GetEnum<TradeStatus>(StatusIndex);
            var data = new TradeDto(instructionIdentifier, accountId, tradingAccountId, marketId, marketName, quantity, bookingTime, currentPrice, openPnl, currencyId, marginRequirement, bookingPrice, hasLinkedOrders, reference, status);

            // GetMessage combines the DTO with the raw update into the returned message.
            return GetMessage(data, serializedData);
        }

        public override string[] FieldNames
        {
            get
            {
                // Keys are appended in the same order as their index constants; a mismatch would
                // make GetData read a neighbouring field's value.
                var result = GetStandardFieldNames();
                result.Add(InstructionIdentifierSurrogateId);
                result.Add(AccountId);
                result.Add(TradingAccountId);
                result.Add(MarketId);
                result.Add(MarketName);
                result.Add(Quantity);
                result.Add(BookingTime);
                result.Add(CurrentPrice);
                result.Add(OpenPnl);
                result.Add(CurrencyId);
                result.Add(MarginRequirement);
                result.Add(BookingPrice);
                result.Add(HasLinkedOrders);
                result.Add(Reference);
                result.Add(Status);
                return result.ToArray();
            }
        }
    }
}
