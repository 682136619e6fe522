namespace Swan.Api.Client.Lightstreamer
{
    /// <summary>
    /// Enumeration of the different command types exposed by the swan server side implementation
    /// </summary>
    internal enum CommandType
    {
        /// <summary>
        /// Unknown command type
        /// </summary>
        Unknown,

        /// <summary>
        /// Add - an item added to a group
        /// </summary>
        Add,

        /// <summary>
        /// Update - an item updated in a group
        /// </summary>
        Update,

        /// <summary>
        /// Remove - an item removed from a group
        /// </summary>
        Remove,
    }
}
