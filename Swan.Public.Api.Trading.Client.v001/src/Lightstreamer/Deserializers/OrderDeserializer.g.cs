using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Lightstreamer;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Public.Api.Trading.Model.v001.Booking;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
    internal class OrderDeserializer : Deserializer<OrderDto>
    {
        protected const string InstructionIdentifierSurrogateId = "iid.sid";

        protected const string AccountId = "aid";

        protected const string TradingAccountId = "taid";

        protected const string MarketId = "mid";

        protected const string MarketName = "mn";

        protected const string OrderType = "ot";

        protected const string Quantity = "q";

        protected const string TriggerPrice = "tp";

        protected const string Status = "s";

        protected const string LinkedTradeInstructionIdentifierSurrogateId = "ltiid.sid";

        protected const string CurrencyId = "cid";

        protected const string Level = "l";

        protected const string ContingentStopDistance = "csd";

        protected const string ContingentLimitDistance = "cld";

        protected const string TrailingStep = "ts";

        protected const string TriggeringTime = "tt";

        protected const string IsGuaranteed = "ig";

        protected const string ContingentIsGuaranteedStop = "cigs";

        protected const string Reference = "r";

        protected const string ExpiryDateTime = "edt";

        protected const int InstructionIdentifierSurrogateIdIndex = 6;

        protected const int AccountIdIndex = 7;

        protected const int TradingAccountIdIndex = 8;

        protected const int MarketIdIndex = 9;

        protected const int MarketNameIndex = 10;

        protected const int OrderTypeIndex = 11;

        protected const int QuantityIndex = 12;

        protected const int TriggerPriceIndex = 13;

        protected const int StatusIndex = 14;

        protected const int LinkedTradeInstructionIdentifierSurrogateIdIndex = 15;

        protected const int CurrencyIdIndex = 16;

        protected const int LevelIndex = 17;

        protected const int ContingentStopDistanceIndex = 18;

        protected const int ContingentLimitDistanceIndex = 19;

        protected const int TrailingStepIndex = 20;

        protected const int TriggeringTimeIndex = 21;

        protected const int IsGuaranteedIndex = 22;

        protected const int ContingentIsGuaranteedStopIndex = 23;

        protected const int ReferenceIndex = 24;

        protected const int ExpiryDateTimeIndex = 25;

        private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();

        public override LightstreamerMessage<OrderDto> GetData(IUpdateInfo serializedData)
        {
            var instructionIdentifierSurrogateId = serializedData.GetLong(InstructionIdentifierSurrogateIdIndex);
            var instructionIdentifier = new InstructionIdentifierDto(instructionIdentifierSurrogateId);
            var accountId = serializedData.GetInt(AccountIdIndex);
            var tradingAccountId = serializedData.GetInt(TradingAccountIdIndex);
            var marketId = serializedData.GetInt(MarketIdIndex);
            var marketName = serializedData.GetNewValue(MarketNameIndex);
            var orderType = serializedData.GetEnum<OrderType>(OrderTypeIndex);
            var quantity = serializedData.GetDecimal(QuantityIndex);
            var triggerPrice = serializedData.GetDecimal(TriggerPriceIndex);
            var status = serializedData.GetEnum<OrderStatus>(StatusIndex);
            var linkedTradeInstructionIdentifierSurrogateId = serializedData.GetLongNullable(LinkedTradeInstructionIdentifierSurrogateIdIndex);
            var linkedTradeInstructionIdentifier = linkedTradeInstructionIdentifierSurrogateId == null ? null : new InstructionIdentifierDto(linkedTradeInstructionIdentifierSurrogateId.Value);
            var currencyId = serializedData.GetInt(CurrencyIdIndex);
            var level = serializedData.GetDecimal(LevelIndex);
            var contingentStopDistance = serializedData.GetDecimalNullable(ContingentStopDistanceIndex);
            var contingentLimitDistance = serializedData.GetDecimalNullable(ContingentLimitDistanceIndex);
            var trailingStep = serializedData.GetDecimalNullable(TrailingStepIndex);
            var triggeringTime = serializedData.GetDateTimeNullable(TriggeringTimeIndex, DateTimeFormatInfo);
            var isGuaranteed = serializedData.GetBool(IsGuaranteedIndex);
            var contingentIsGuaranteedStop = serializedData.GetBool(ContingentIsGuaranteedStopIndex);
            var reference = serializedData.GetNewValue(ReferenceIndex);
            var expiryDateTime = serializedData.GetDateTimeNullable(ExpiryDateTimeIndex, DateTimeFormatInfo);
            var data = new OrderDto(instructionIdentifier, accountId, tradingAccountId, marketId, marketName, orderType, quantity, triggerPrice, status, linkedTradeInstructionIdentifier, currencyId, level, contingentStopDistance, contingentLimitDistance, trailingStep, triggeringTime, isGuaranteed, contingentIsGuaranteedStop, reference, expiryDateTime);
            return base.GetMessage(data, serializedData);
        }

        public override string[] FieldNames
        {
            get
            {
                var fieldNames = base.GetStandardFieldNames();
                fieldNames.Add(InstructionIdentifierSurrogateId);
                fieldNames.Add(AccountId);
                fieldNames.Add(TradingAccountId);
                fieldNames.Add(MarketId);
                fieldNames.Add(MarketName);
                fieldNames.Add(OrderType);
                fieldNames.Add(Quantity);
                fieldNames.Add(TriggerPrice);
                fieldNames.Add(Status);
                fieldNames.Add(LinkedTradeInstructionIdentifierSurrogateId);
                fieldNames.Add(CurrencyId);
                fieldNames.Add(Level);
                fieldNames.Add(ContingentStopDistance);
                fieldNames.Add(ContingentLimitDistance);
                fieldNames.Add(TrailingStep);
                fieldNames.Add(TriggeringTime);
                fieldNames.Add(IsGuaranteed);
                fieldNames.Add(ContingentIsGuaranteedStop);
                fieldNames.Add(Reference);
                fieldNames.Add(ExpiryDateTime);
                return fieldNames.ToArray();
            }
        }
    }
}
