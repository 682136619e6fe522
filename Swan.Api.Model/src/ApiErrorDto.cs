namespace Swan.Api.Model
{
	public class ApiErrorDto
	{
		public int Code { get; private set; }
		public string Message { get; private set; }
		public ApiLinkDto Link { get; private set; }
		public ApiErrorDto(int code, string message, ApiLinkDto link)
		{
			Link = link;
			Code = code;
			Message = message;
		}
		/// <summary>
		/// Link is left out of the text.
		/// </summary>
		public override string ToString()
		{
			return $"Code {Code}, Message {Message}";
		}
	}
}
