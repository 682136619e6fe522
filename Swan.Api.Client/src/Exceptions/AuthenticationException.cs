using System.Collections.Generic;
using System.Net;
using Swan.Api.Model;

namespace Swan.Api.Client.Exceptions
{
	/// <summary>
	/// The user could not be authenticated.
	/// </summary>
	public class AuthenticationException : ClientException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AuthenticationException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="statusCode">The status code.</param>
		/// <param name="apiErrors">The API errors.</param>
		internal AuthenticationException(string message, HttpStatusCode statusCode, IList<ApiErrorDto> apiErrors)
			: base(message, statusCode, apiErrors)
		{
		}
	}
}
