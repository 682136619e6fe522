using System.Net;
using Swan.Api.Model;

namespace Swan.Api.Client.Exceptions
{
	/// <summary>
	/// The service is unavailable.
	/// </summary>
	public class ServiceUnavailableException : ClientException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceUnavailableException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="statusCode">The status code.</param>
		internal ServiceUnavailableException(string message, HttpStatusCode statusCode)
			: base(message, statusCode)
		{
		}
	}
}
