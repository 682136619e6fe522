using System.Net;
using Swan.Api.Model;

namespace Swan.Api.Client.Exceptions
{
	/// <summary>
	/// The service request has timed out.
	/// </summary>
	public class ServiceTimeoutException : ClientException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceTimeoutException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="statusCode">The status code.</param>
		internal ServiceTimeoutException(string message, HttpStatusCode statusCode)
			: base(message, statusCode)
		{
		}
	}
}
