using Swan.Api.Client.Instrumentation;

namespace Swan.Api.Client.Instrumentation
{
    /// <summary>
    /// Interface to define a service that can send PerformanceReports to a given resource
    /// </summary>
    internal interface IPerformanceReporterService
    {
        /// <summary>
        /// Method defined to send a performance report to a given resource (typically logging)
        /// </summary>
        /// <param name="report"></param>
        void Send(PerformanceReport report);
    }
}
