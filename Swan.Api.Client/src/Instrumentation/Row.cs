using System;

namespace Swan.Api.Client.Instrumentation
{
	/// <summary>
	/// A row of performance details.
	/// </summary>
	internal class Row
	{
		/// <summary>
		/// Gets the elapsed since last measure.
		/// </summary>
		/// <value>The elapsed since last measure.</value>
		public TimeSpan Elapsed { get; private set; }

		/// <summary>
		/// Gets the gap - elapsed difference with previous measurement.
		/// </summary>
		/// <value>The gap.</value>
		public TimeSpan? Gap { get; private set; }

		/// <summary>
		/// Gets the message.
		/// </summary>
		/// <value>The message.</value>
		public string Message { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="Row" /> class.
		/// </summary>
		/// <param name="elapsed">The elapsed.</param>
		/// <param name="gap">The gap.</param>
		/// <param name="message">The message.</param>
		public Row(TimeSpan elapsed, TimeSpan? gap, string message)
		{
			// Elapsed is measured from the first row of the current report, not from the previous
			// row.
			Elapsed = elapsed;
			// Null for the first row of a report.
			Gap = gap;
			Message = message;
		}
	}
}
