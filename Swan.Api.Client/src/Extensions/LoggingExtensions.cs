using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Swan.Api.Client.Instrumentation;

namespace Swan.Api.Client.Extensions
{
	/// <summary>
	/// Extension methods for logging.
	/// </summary>
	internal static class LoggingExtensions
	{
		/// <summary>
		/// Logs the specified message with extended exception tracing.
		/// </summary>
		/// <param name="logging">The logging.</param>
		/// <param name="type">The type.</param>
		/// <param name="loggingLevel">The logging level.</param>
		/// <param name="message">The message.</param>
		/// <param name="ex">The ex.</param>
		public static void Log(this ILogging logging, Type type, LoggingLevel loggingLevel, string message, Exception ex)
		{
			// Needs a non-null exception; the exception text already carries its stack trace, so
			// it appears twice.
			var fullMessage = string.Format("{0}\r\n{1}\r\n{2}", message, ex, ex.StackTrace);

			Log(logging, type, loggingLevel, fullMessage);
		}

		/// <summary>
		/// Logs the specified message, including the elapsed ms from the stopwatch.
		/// </summary>
		/// <param name="logging">The logging.</param>
		/// <param name="type">The type.</param>
		/// <param name="loggingLevel">The logging level.</param>
		/// <param name="stopwatch">The stopwatch.</param>
		/// <param name="message">The message.</param>
		/// <param name="args">The arguments.</param>
		public static void Log(this ILogging logging, Type type, LoggingLevel loggingLevel, Stopwatch stopwatch, string message, params object[] args)
		{
			// Restarting here makes each logged figure the time since the previous log call on the
			// same stopwatch.
			var preMessage = string.Format("{0}ms elapsed. ", stopwatch.ElapsedMilliseconds);
			stopwatch.Restart();

			message = preMessage + message;

			Log(logging, type, loggingLevel, message, args);
		}

		/// <summary>
		/// Logs the specified message.
		/// </summary>
		/// <param name="logging">The logging.</param>
		/// <param name="type">The type.</param>
		/// <param name="loggingLevel">The logging level.</param>
		/// <param name="message">The message.</param>
		/// <param name="args">The arguments.</param>
		public static void Log(this ILogging logging, Type type, LoggingLevel loggingLevel, string message, params object[] args)
		{
			// The message is used as a format string only when arguments are supplied, and before
			// the prefix is added, so braces in the type name do not reach string.Format.
			if (args != null && args.Length > 0)
				message = string.Format(message, args);
			message = string.Format("{0} {1} {2}: {3}", DateTime.UtcNow.ToString("o"), loggingLevel.ToString().ToUpper(), GetIdentifier(type), message);
			// Example output: "2020-...Z INFORMATION Foo 12: text", with thread id after the type
			// name.

			logging.Log(message, loggingLevel);
		}

		/// <summary>
		/// Gets the identifier for the logging message, which is the type name followed by the current thread id.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns></returns>
		private static string GetIdentifier(Type type)
		{
			// Intentionally use an invariant culture for consistency.
			var threadId = Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture);

			// A null type leaves only the thread id.
			var identifier = type == null ? threadId : string.Format("{0} {1}", type.Name, threadId);
			return identifier;
		}
	}
}
