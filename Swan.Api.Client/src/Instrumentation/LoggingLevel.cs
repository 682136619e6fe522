namespace Swan.Api.Client.Instrumentation
{
    /// <summary>
    /// Abstracting System.Diagnostics.TraceLevel
    /// </summary>
    public enum LoggingLevel
    {
        /// <summary>
        /// Verbose level - finer detail than debug
        /// </summary>
        Verbose = -1,

        /// <summary>
        /// Debug level - indicates a debug message
        /// </summary>
        Debug = 0,
        
        /// <summary>
        /// Information level - provides informational detail on expected behaviour
        /// </summary>
        Information = 1,

        /// <summary>
        /// Warning level - something wrong, but may be expected and recoverable in some situations
        /// </summary>
        Warning = 2,
        
        /// <summary>
        /// Error level - something wrong that library is not able to deal with
        /// </summary>
        Error = 3,

        /// <summary>
        /// Fatal level - fatal error, or unrecoverable error
        /// </summary>
        Fatal = 4
    }
}
