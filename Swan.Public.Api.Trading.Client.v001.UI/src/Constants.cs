/*
 * Names used to locate localised text: the root namespace, the folder holding text resources and
 * the text source file names. Because these are const, their values are copied into referencing
 * code at compile time.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI
{
    public class Constants
    {
        public const string GeneralNamespace = "Swan.Public.Api.Trading.Client.v001.UI";
        public const string TextResourcesRootFolder = "Text";

        #region Text source names

        public const string SharedTextResourcesFileName = "_Shared";
        public const string TradeRejectionReasonFileName = "TradeRejectionReason";
        public const string OrderRejectionReasonFileName = "OrderRejectionReason";
        public const string ClientExceptionFileName = "ClientException";
        public const string LedgerProcessTypeFileName = "LedgerProcessType";

        #endregion
    }
}
