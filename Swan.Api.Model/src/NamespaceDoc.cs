namespace Swan.Api.Model
{
	/// <summary>
	///     Provides the DTO's for the API's within the platform.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
