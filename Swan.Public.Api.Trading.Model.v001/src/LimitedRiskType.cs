namespace Swan.Public.Api.Trading.Model.v001
{
    /// <summary>
    /// Represents the method by which limited-risk protection is provided.
    /// </summary>
    public enum LimitedRiskType
    {
        /// <summary>
        /// Limited-risk protection is optional.
        /// </summary>
        Optional = 0,

        /// <summary>
        /// Limited-risk protection is always applied.
        /// </summary>
        Always = 1,

        /// <summary>
        /// Limited-risk protection is never applied.
        /// </summary>
        Never = 2
    }
}
