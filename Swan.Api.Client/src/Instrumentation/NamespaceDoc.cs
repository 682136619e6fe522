using System.Runtime.CompilerServices;

namespace Swan.Api.Client.Instrumentation
{
	/// <summary>
	/// Namespace documentation.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
