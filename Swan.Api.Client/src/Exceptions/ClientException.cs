using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Swan.Api.Model;

namespace Swan.Api.Client.Exceptions
{
	/// <summary>
	/// Base exception thrown as a result of a client request.
	/// </summary>
	public class ClientException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ClientException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="statusCode">The status code.</param>
		/// <param name="apiErrors">The API errors.</param>
		internal ClientException(string message, HttpStatusCode statusCode, IList<ApiErrorDto> apiErrors)
			: this(message, statusCode)
		{
			// Stored as given; may stay null, which AddApiError and ToString both handle.
			ApiErrors = apiErrors;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ClientException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="statusCode">The status code.</param>
		internal ClientException(string message, HttpStatusCode statusCode)
			: base(message)
		{
			StatusCode = statusCode;
		}

		/// <summary>
		/// Gets the HTTP status code.
		/// </summary>
		/// <value>
		/// The HTTP status code.
		/// </value>
		public HttpStatusCode StatusCode { get; private set; }

		/// <summary>
		/// Gets a list of API errors.
		/// </summary>
		/// <value>
		/// The API errors.
		/// </value>
		public IList<ApiErrorDto> ApiErrors { get; private set; }

		/// <summary>
		/// Adds a non-HTTP level API error.
		/// </summary>
		/// <param name="apiError">A non-HTTP API error.</param>
		internal void AddApiError(ApiErrorDto apiError)
		{
			// The list is created lazily because either constructor may leave ApiErrors null.
			if (ApiErrors == null)
			{
				ApiErrors = new List<ApiErrorDto> { apiError };
				return;
			}
			// Adds to whatever list the caller passed in; a read-only IList would throw here.
			ApiErrors.Add(apiError);
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Starts from the base exception text, so message, type and stack trace come first.
			var sb = new StringBuilder(base.ToString());

			// Extend the original message.
			sb.AppendLine();
			sb.AppendFormat("HttpStatusCode {0}", StatusCode);

			// Add each API error.
			sb.AppendLine();
			// A null list yields only the status line.
			if (ApiErrors != null)
			{
				foreach (var apiError in ApiErrors)
				{
					sb.AppendLine(apiError.ToString());
				}
			}

			return sb.ToString();
		}
	}
}
