namespace Swan.Api.Client.Lightstreamer
{
    /// <summary>
    /// Enumeration of different types of updates
    /// </summary>
    internal enum UpdateType
    {
        /// <summary>
        /// Regular update
        /// </summary>
        Update,
        
        /// <summary>
        /// final message prior to closing
        /// </summary>
        FinalMessage,

        /// <summary>
        /// the item was removed; the update carries the full item
        /// </summary>
        Delete
    }
}
