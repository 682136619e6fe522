using System.Collections.Generic;

namespace Swan.Api.Model
{
	public class PropertyErrorDto
	{
		public string Name { get; private set; }
		public IList<string> ValidationErrors { get; private set; }

		public PropertyErrorDto(string name, IList<string> validationErrors)
		{
			Name = name;
			ValidationErrors = validationErrors;
		}

		/// <summary>
		/// ValidationErrors must not be null here, because string.Join throws on null.
		/// </summary>
		public override string ToString()
		{
			return $"Name {Name}, ValidationErrors {string.Join(", ", ValidationErrors)}";
		}
	}
}
