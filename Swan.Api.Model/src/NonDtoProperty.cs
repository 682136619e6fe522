using System;

namespace Swan.Api.Model
{
	/// <summary>
	/// Marker attribute with no members; without AttributeUsage it fits any target, once.
	/// </summary>
	internal class NonDtoProperty : Attribute
	{
	}
}
