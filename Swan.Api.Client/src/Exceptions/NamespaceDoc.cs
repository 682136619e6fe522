using System.Runtime.CompilerServices;

namespace Swan.Api.Client.Exceptions
{
	/// <summary>
	/// Namespace documentation.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
