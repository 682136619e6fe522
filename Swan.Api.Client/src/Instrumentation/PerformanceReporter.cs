using System;
using System.Diagnostics;
using System.Linq;

namespace Swan.Api.Client.Instrumentation
{
	/// <summary>
	/// Striaghtforward performance reporter.
	/// </summary>
	internal class PerformanceReporter : IPerformanceReporter
	{
		/// <summary>
		/// The service.
		/// </summary>
		private readonly IPerformanceReporterService service;

		/// <summary>
		/// The stopwatch.
		/// </summary>
		private Stopwatch stopwatch;

		/// <summary>
		/// The report.
		/// </summary>
		private readonly PerformanceReport report;

		/// <summary>
		/// The lazy performance reporter instance.
		/// </summary>
		private static Lazy<IPerformanceReporter> lazy;

		/// <summary>
		/// The instance locker.
		/// </summary>
		private readonly object instanceLocker = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="PerformanceReporter" /> class.
		/// </summary>
		/// <param name="service">The service.</param>
		/// <remarks>Constructor for testing purposes.</remarks>
		internal PerformanceReporter(IPerformanceReporterService service)
		{
			this.service = service;

			report = new PerformanceReport();
		}

		/// <summary>
		/// Logs the specified message.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="args">The arguments.</param>
		public void Log(string message, params object[] args)
		{
			lock (instanceLocker)
			{
				// The stopwatch starts on the first logged row, so the first row shows a small
				// elapsed time and no gap.
				if (stopwatch == null)
				{
					stopwatch = Stopwatch.StartNew();
				}

				var lastRow = report.LastOrDefault();
				var elapsed = stopwatch.Elapsed;
				// Gap is elapsed minus the previous row's elapsed, e.g. 120 ms after 80 ms gives
				// 40 ms.
				report.Add(new Row(elapsed, (lastRow == null) ? null : (TimeSpan?)(elapsed - lastRow.Elapsed), string.Format(message, args)));
			}
		}

		/// <summary>
		/// Logs the specified type.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="message">The message.</param>
		/// <param name="args">The arguments.</param>
		/// <remarks>Prepends a type name to the message for easier identification.</remarks>
		public void Log(System.Type type, string message, params object[] args)
		{
			Log(type.Name + " " + message, args);
		}

		/// <summary>
		/// Marks the finish of this performance measurement.
		/// </summary>
		public void Finish()
		{
			lock (instanceLocker)
			{
				// Sent before clearing, under the lock, so no row can be added between sending and
				// clearing.
				service.Send(report);

				if (stopwatch != null)
				{
					stopwatch.Stop();
					stopwatch = null;
				}

				report.Clear();
			}
		}

		/// <summary>
		/// Initialize the performance measurement tool.
		/// </summary>
		/// <param name="logging">The logging.</param>
		internal static void Init(ILogging logging)
		{
			// Only the first Init wins; later calls, with different logging, are ignored.
			if (lazy != null)
			{
				return;
			}

			lazy = new Lazy<IPerformanceReporter>(() =>
			{
				var service = new PerformanceReporterService(logging ?? new NullLogging());
				return new PerformanceReporter(service);
			});
		}

		/// <summary>
		/// Gets the performance reporter instance.
		/// </summary>
		/// <value>The reporter.</value>
		public static IPerformanceReporter Reporter
		{
			get
			{
				if (lazy == null)
				{
					// Without prior Init, reports go to a NullLogging and are discarded.
					Init(new NullLogging());
				}

				return lazy.Value;
			}
		}
	}
}
