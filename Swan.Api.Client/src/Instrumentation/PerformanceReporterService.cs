using System.Collections.Generic;
using System.Text;

namespace Swan.Api.Client.Instrumentation
{
	/// <summary>
	/// Logging-based performance reporting service.
	/// </summary>
	internal class PerformanceReporterService : IPerformanceReporterService
	{
		/// <summary>
		/// Field storing <see cref="ILogging" /> to report performance to.
		/// </summary>
		private readonly ILogging logging;

		/// <summary>
		/// Initializes a new instance of the <see cref="PerformanceReporterService" /> class.
		/// </summary>
		/// <param name="logging">The logging.</param>
		public PerformanceReporterService(ILogging logging)
		{
			this.logging = logging;
		}

		/// <summary>
		/// Sends the specified report.
		/// </summary>
		/// <param name="report">The report with to send.</param>
		public void Send(PerformanceReport report)
		{
			logging.Log(GetFormattedReport(report), LoggingLevel.Information);
		}

		/// <summary>
		/// Turns the report into multiline formatted string.
		/// </summary>
		/// <param name="report">The report to send.</param>
		/// <returns> Formatted report string.</returns>
		static string GetFormattedReport(IEnumerable<Row> report)
		{
			StringBuilder sb = new StringBuilder();
			foreach (var row in report)
			{
				// Columns are padded to 14 characters; a missing gap prints as 0, e.g. "120
				// 40            message".
				sb.Append(string.Format("{0,-14}{1,-14}{2}\n", row.Elapsed.TotalMilliseconds, row.Gap.HasValue ? row.Gap.Value.TotalMilliseconds : 0, row.Message));
			}
			return sb.ToString();
		}
	}
}
