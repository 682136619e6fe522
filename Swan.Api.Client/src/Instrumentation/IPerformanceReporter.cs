using System;

namespace Swan.Api.Client.Instrumentation
{
    /// <summary>
    /// Interface designed to provide logging and reporting of performance/timings within an operation
    /// </summary>
    internal interface IPerformanceReporter
    {
        /// <summary>
        /// Log a message
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        void Log(string message, params object[] args);

        /// <summary>
        /// Log a message against a type
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        void Log(Type type, string message, params object[] args);

        /// <summary>
        /// Finish the performance reporter and send a report if logging is enabled
        /// </summary>
        void Finish();
    }
}
