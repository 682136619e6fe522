/*
 * Turns each streamed account-resources update into an AccountResourcesDto. GetData reads nine
 * values by field position, builds the DTO and passes it to the inherited GetMessage. FieldNames
 * supplies the matching list of short keys. The two halves share one contract: the key appended
 * Nth in FieldNames must be the field read at the Nth index constant, so the two must always
 * change together.
 */
namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Deserializers
{
    using Swan.Api.Client.Lightstreamer;
    using Swan.Api.Client.Lightstreamer.Deserializers;
    using Swan.Public.Api.Trading.Model.v001;
    using System.Globalization;

    internal class AccountResourcesDeserializer : Deserializer<AccountResourcesDto>
    {
        #region Private readonly fields

        private static readonly DateTimeFormatInfo DateTimeFormatInfo = new DateTimeFormatInfo();

        #endregion

        #region Protected constants

        /// <summary>
        /// Short keys, one per DTO value, which FieldNames lists; renaming one changes which field
        /// is requested, while GetData keeps reading the same position.
        /// </summary>
        protected const string ClientAccountId = "caid";
        protected const string CashBalance = "cb";
        protected const string OpenPnl = "op";
        protected const string NetEquity = "ne";
        protected const string MarginRequirement = "mr";
        protected const string AvailableBalance = "ab";
        protected const string Credit = "ct";
        protected const string WaivedDeposit = "wd";
        protected const string TotalPosition = "tp";

        /// <summary>
        /// Each index is the position its key takes in FieldNames, after the names from
        /// GetStandardFieldNames. They run 6 to 14 in the same order as the keys above, so
        /// inserting or reordering a key shifts every later index.
        /// </summary>
        protected const int ClientAccountIdIndex = 6;
        protected const int CashBalanceIndex = 7;
        protected const int OpenPnlIndex = 8;
        protected const int NetEquityIndex = 9;
        protected const int MarginRequirementIndex = 10;
        protected const int AvailableBalanceIndex = 11;
        protected const int CreditIndex = 12;
        protected const int WaivedDepositIndex = 13;
        protected const int TotalPositionIndex = 14;

        #endregion

        #region Public Method

        public override LightstreamerMessage<AccountResourcesDto> GetData(global::Lightstreamer.DotNet.Client.IUpdateInfo serializedData)
        {
            // Values are read by position, not by key, so only the index constants tie each read
            // to its field.
            var clientAccountId = serializedData.GetInt(ClientAccountIdIndex);
            var cashBalance = serializedData.GetDecimal(CashBalanceIndex);
            var openPnl = serializedData.GetDecimal(OpenPnlIndex);
            var netEquity = serializedData.GetDecimal(NetEquityIndex);
            var marginRequirement = serializedData.GetDecimal(MarginRequirementIndex);
            var availableBalance = serializedData.GetDecimal(AvailableBalanceIndex);
            var credit = serializedData.GetDecimal(CreditIndex);
            var waivedDeposit = serializedData.GetDecimal(WaivedDepositIndex);
            var totalPosition = serializedData.GetDecimal(TotalPositionIndex);

            var data = new AccountResourcesDto(
                clientAccountId,
                cashBalance,
                openPnl,
                netEquity,
                marginRequirement,
                availableBalance,
                credit,
                waivedDeposit,
                totalPosition
            );

            // The DTO and the raw update both go to the inherited GetMessage, and its result is
            // returned unchanged.
            return this.GetMessage(data, serializedData);
        }

        public override string[] FieldNames
        {
            get
            {
                // The list is rebuilt on each read of the property. The standard names come first,
                // so the keys added here land at the positions the index constants point to.
                var fieldNames = this.GetStandardFieldNames();
                fieldNames.Add(ClientAccountId);
                fieldNames.Add(CashBalance);
                fieldNames.Add(OpenPnl);
                fieldNames.Add(NetEquity);
                fieldNames.Add(MarginRequirement);
                fieldNames.Add(AvailableBalance);
                fieldNames.Add(Credit);
                fieldNames.Add(WaivedDeposit);
                fieldNames.Add(TotalPosition);
                return fieldNames.ToArray();
            }
        }

        #endregion
    }
}
