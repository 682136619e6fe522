using System.Collections.Generic;

namespace Swan.Api.Client.Instrumentation
{
	/// <summary>
	/// Measurement of <see cref="Row" />s which are performance report.
	/// </summary>
	internal class PerformanceReport : List<Row>
	{
	}
}
