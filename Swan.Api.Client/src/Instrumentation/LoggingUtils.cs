namespace Swan.Api.Client.Instrumentation
{
	/// <summary>
	/// Helper functions for determining the logging level is valid.
	/// </summary>
	internal class LoggingUtils
	{
		/// <summary>
		/// The base logging level. The higher the number, the greater the detail of logging to capture.
		/// </summary>
		public static LoggingLevel BaseLoggingLevel;

		/// <summary>
		/// Determines whether the specified logging level is valid or should be ignored based on the base logging level.
		/// </summary>
		/// <param name="loggingLevel">The logging level.</param>
		/// <returns>
		///   <c>true</c> if the specified logging level is valid; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsLoggingValid(LoggingLevel loggingLevel)
		{
			// Higher enum values pass; a level equal to the base is logged.
			return loggingLevel >= BaseLoggingLevel;
		}
	}
}
