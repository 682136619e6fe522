using System.Net;
using Swan.Api.Model;

namespace Swan.Api.Client.Exceptions
{
	/// <summary>
	/// The user does not have permission to access this resource.
	/// </summary>
	public class AuthorizationException : ClientException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AuthorizationException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="statusCode">The status code.</param>
		internal AuthorizationException(string message, HttpStatusCode statusCode)
			: base(message, statusCode)
		{
		}
	}
}
