/*
 * Turns one Lightstreamer update into a TradingAccountDto, splitting the flat fields into the
 * account's own values, its currency list and two nested settings objects. FieldNames appends nine
 * keys after the standard names, and GetData reads each one back through an index constant equal
 * to that key's position in the list. The currencies arrive as JSON text and are deserialized as a
 * whole.
 */
using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Extensions;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer;
using Swan.Public.Api.Trading.Model.v001;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
    internal class TradingAccountDeserializer : Deserializer<TradingAccountDto>
    {
        protected const string Id = "id";
        protected const string AccountId = "aid";
        protected const string AccountType = "at";
        protected const string Currencies = "cs";
        protected const string OrderSettingsAllowMultipleClosingOrders = "os.amco";
        protected const string LimitedRiskSettingsLimitedRiskType = "lrs.lrt";
        protected const string LimitedRiskSettingsGuaranteedOrderChargeMethod = "lrs.gocm";
        protected const string LimitedRiskSettingsAutoOrdersEnabled = "lrs.aoe";
        protected const string LimitedRiskSettingsFullOrderMargining = "lrs.fom";

        /// <summary>
        /// The first appended key, "id", sits at 6, so "lrs.fom", the ninth, is at 6 + 8 = 14; each
        /// index must move if a key is inserted before it.
        /// </summary>
        protected const int IdIndex = 6;

        protected const int AccountIdIndex = 7;

        protected const int AccountTypeIndex = 8;

        protected const int CurrenciesIndex = 9;

        protected const int OrderSettingsAllowMultipleClosingOrdersIndex = 10;

        protected const int LimitedRiskSettingsLimitedRiskTypeIndex = 11;

        protected const int LimitedRiskSettingsGuaranteedOrderChargeMethodIndex = 12;

        protected const int LimitedRiskSettingsAutoOrdersEnabledIndex = 13;

        protected const int LimitedRiskSettingsFullOrderMarginingIndex = 14;

        private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();

        public override LightstreamerMessage<TradingAccountDto> GetData(IUpdateInfo serializedData)
        {
            var id = serializedData.GetInt(IdIndex);
            var accountId = serializedData.GetInt(AccountIdIndex);
            // The account type is read as a ProductType value, and the two limited-risk enums
            // below are converted through GetEnum in the same way.
            var accountType = serializedData.GetEnum<ProductType>(AccountTypeIndex);
            // The currency list is carried as one JSON string; what an empty value yields depends
            // on FromJson.
            var currencies = serializedData.GetNewValue(CurrenciesIndex).FromJson<List<CurrencyDto>>();
            var orderSettingsAllowMultipleClosingOrders = serializedData.GetBool(OrderSettingsAllowMultipleClosingOrdersIndex);
            // Keys prefixed "os." make up the order settings; "lrs." keys make up the limited-risk
            // settings.
            var orderSettings = new OrderSettingsDto(orderSettingsAllowMultipleClosingOrders);
            var limitedRiskSettingsLimitedRiskType = serializedData.GetEnum<LimitedRiskType>(LimitedRiskSettingsLimitedRiskTypeIndex);
            var limitedRiskSettingsGuaranteedOrderChargeMethod = serializedData.GetEnum<GuaranteedOrderChargeMethod>(LimitedRiskSettingsGuaranteedOrderChargeMethodIndex);
            var limitedRiskSettingsAutoOrdersEnabled = serializedData.GetBool(LimitedRiskSettingsAutoOrdersEnabledIndex);
            var limitedRiskSettingsFullOrderMargining = serializedData.GetBool(LimitedRiskSettingsFullOrderMarginingIndex);
            // Unlike the booking response's opened trade, this settings object is built
            // unconditionally from the four "lrs." values, so it is never null.
            var limitedRiskSettings = new LimitedRiskSettingsDto(limitedRiskSettingsLimitedRiskType, limitedRiskSettingsGuaranteedOrderChargeMethod, limitedRiskSettingsAutoOrdersEnabled, limitedRiskSettingsFullOrderMargining);
            var data = new TradingAccountDto(id, accountId, accountType, currencies, orderSettings, limitedRiskSettings);

            // GetMessage combines the DTO with the raw update into the returned message.
            return GetMessage(data, serializedData);
        }

        public override string[] FieldNames
        {
            get
            {
                // Keys are appended after the standard names in the order of the index constants;
                // keep both tables in step when adding a field.
                var result = GetStandardFieldNames();
                result.Add(Id);
                result.Add(AccountId);
                result.Add(AccountType);
                result.Add(Currencies);
                result.Add(OrderSettingsAllowMultipleClosingOrders);
                result.Add(LimitedRiskSettingsLimitedRiskType);
                result.Add(LimitedRiskSettingsGuaranteedOrderChargeMethod);
                result.Add(LimitedRiskSettingsAutoOrdersEnabled);
                result.Add(LimitedRiskSettingsFullOrderMargining);
                return result.ToArray();
            }
        }
    }
}
