namespace Swan.Api.Client.Instrumentation
{
    /// <summary>
    /// Logging interface to abstract marshalling logging messages back on to the main thread
    /// </summary>
    public interface ILogging
    {
        /// <summary>
        /// Interface for logging messages
        /// </summary>
        /// <param name="message"></param>
        /// <param name="loggingLevel"></param>
        void Log(string message, LoggingLevel loggingLevel);
    }
}
