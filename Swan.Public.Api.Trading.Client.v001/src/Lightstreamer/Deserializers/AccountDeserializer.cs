/*
 * Turns a Lightstreamer account update into an AccountDto wrapped in a message. FieldNames and the
 * index constants must stay in step. The account names are appended after the standard fields in
 * the same order as indexes 6 to 11, so those constants assume the standard fields fill the
 * positions before 6.
 */
namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
    using System.Collections.Generic;
    using System.Globalization;

    using Swan.Api.Client.Extensions;
    using Swan.Api.Client.Lightstreamer;
    using Swan.Api.Client.Lightstreamer.Deserializers;
    using Swan.Public.Api.Trading.Model.v001;

    using global::Lightstreamer.DotNet.Client;

    internal class AccountDeserializer : Deserializer<AccountDto>
    {
        protected const string Id = "id";
        protected const string Name = "n";
        protected const string TradingAccounts = "tas";
        protected const string UtcOffsetMinutes = "uom";
        protected const string PreferredLanguageCode = "plc";
        protected const string CurrencyId = "cid";

        protected const int IdIndex = 6;
        protected const int NameIndex = 7;
        protected const int TradingAccountsIndex = 8;
        protected const int UtcOffsetMinutesIndex = 9;
        protected const int PreferredLanguageCodeIndex = 10;
        protected const int CurrencyIdIndex = 11;

        public override LightstreamerMessage<AccountDto> GetData(IUpdateInfo serializedData)
        {
            var id = serializedData.GetInt(IdIndex);
            var name = serializedData.GetNewValue(NameIndex);
            // The trading-accounts field arrives as a JSON string and is parsed into a list here.
            var tradingAccounts = serializedData.GetNewValue(TradingAccountsIndex).FromJson<List<TradingAccountDto>>();
            var utcOffsetMinutes = serializedData.GetDouble(UtcOffsetMinutesIndex);
            var preferredLanguageCode = serializedData.GetNewValue(PreferredLanguageCodeIndex);
            var currencyId = serializedData.GetInt(CurrencyIdIndex);

            var account = new AccountDto(id, name, tradingAccounts, utcOffsetMinutes, preferredLanguageCode, currencyId);
            // GetMessage, from the base class, builds the message from this DTO and the same
            // update.
            var message = GetMessage(account, serializedData);

            return message;
        }

        public override string[] FieldNames
        {
            get
            {
                // Builds a new list on every read, starting from the standard names. The order of
                // the additions below decides which index each value is read from in GetData.
                var fields = GetStandardFieldNames();
                fields.Add(Id);
                fields.Add(Name);
                fields.Add(TradingAccounts);
                fields.Add(UtcOffsetMinutes);
                fields.Add(PreferredLanguageCode);
                fields.Add(CurrencyId);

                return fields.ToArray();
            }
        }

        private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();
    }
}
