using System.Collections.Generic;

namespace Swan.Api.Model
{
	public class ApiModelStateErrorMessageDto
	{
		public string Message { get; private set; }
		public Dictionary<string, List<string>> ModelState { get; private set; }

		/// <summary>
		/// Stores the caller's dictionary by reference, so later changes to it show here.
		/// </summary>
		internal ApiModelStateErrorMessageDto(string message, Dictionary<string, List<string>> modelState)
		{
			Message = message;
			ModelState = modelState;
		}
	}
}
