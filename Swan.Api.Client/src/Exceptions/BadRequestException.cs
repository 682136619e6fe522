using System.Collections.Generic;
using System.Net;
using System.Text;
using Swan.Api.Model;

namespace Swan.Api.Client.Exceptions
{
	/// <summary>
	/// The request contained errors and could not be completed.
	/// </summary>
	public class BadRequestException : ClientException
	{
		/// <summary>
		/// Gets the number of property errors.
		/// </summary>
		/// <value>
		/// The number of property errors.
		/// </value>
		public IList<PropertyErrorDto> PropertyErrors { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="BadRequestException" /> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="statusCode">The status code.</param>
		/// <param name="apiErrors">The API errors.</param>
		/// <param name="propertyErrors">The property errors.</param>
		internal BadRequestException(string message, HttpStatusCode statusCode, IList<ApiErrorDto> apiErrors, IList<PropertyErrorDto> propertyErrors)
			: base(message, statusCode, apiErrors)
		{
			PropertyErrors = propertyErrors;
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Builds on ClientException.ToString, so status code and API errors precede property
			// errors.
			var sb = new StringBuilder(base.ToString());

			// Add each property error.
			sb.AppendLine();
			// Null property errors leave just the trailing blank line.
			if (PropertyErrors != null)
			{
				foreach (var propertyError in PropertyErrors)
				{
					sb.AppendLine(propertyError.ToString());
				}
			}

			return sb.ToString();
		}
	}
}
