namespace Swan.Api.Client.Instrumentation
{
	/// <summary>
	/// Null logging class.
	/// </summary>
	/// <remarks>Typically used for testing.</remarks>
	public class NullLogging : ILogging
	{
		/// <summary>
		/// Logs the specified message.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="loggingLevel">The logging level.</param>
		public void Log(string message, LoggingLevel loggingLevel)
		{
		}
	}
}
