/*
 * Records one error as a snapshot: a UTC timestamp, the type name and JSON state of the object
 * involved, the exception's type, message and stack trace, and any extra trace text.
 */
using System;

using Swan.Api.Client.Extensions;
using Swan.Public.Api.Trading.Client.v001.Session;

namespace Swan.Public.Api.Trading.Client.v001.Session
{
	public class SessionError
	{
		#region Constructors
		/// <summary>
		/// This constructor leaves every property at its default: DateTime at its minimum value and
		/// all strings null.
		/// </summary>
		public SessionError()
		{
		}

		public SessionError(object classInstance, Exception ex, string additionalTrace)
		{
			DateTime = DateTime.UtcNow;

			if (classInstance != null)
			{
				ClassName = classInstance.GetType().Name;
				try
				{
					// If serialising the instance throws, State holds that exception's message and
					// stack trace instead, so building the record itself does not fail.
					State = classInstance.ToJson();
				}
				catch (Exception ex2)
				{
					State = ex2.Message + "\r\n" + ex2.StackTrace;
				}
			}

			StackTrace = string.Empty;
			if (ex != null)
			{
				ExceptionName = ex.GetType().Name;
				ErrorMessage = ex.Message;
				// This can still be null for an exception that was created but never thrown,
				// replacing the empty-string default.
				StackTrace = ex.StackTrace;
			}

			AdditionalTrace = additionalTrace;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public DateTime DateTime { get; set; }
		public string ClassName { get; set; }
		public string State { get; set; }
		public string ExceptionName { get; set; }
		public string ErrorMessage { get; set; }
		public string StackTrace { get; set; }
		public string AdditionalTrace { get; set; }
		#endregion
	}
}
