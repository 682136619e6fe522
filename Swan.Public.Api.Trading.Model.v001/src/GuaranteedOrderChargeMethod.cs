namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the method by which guaranteed order charges are applied.
    /// </summary>
    public enum GuaranteedOrderChargeMethod
    {
        /// <summary>
        /// The charge is posted to the account.
        /// </summary>
        Posting = 0,

        /// <summary>
        /// The charge is applied by widening the spread.
        /// </summary>
        SpreadWidening = 1
    }
}
