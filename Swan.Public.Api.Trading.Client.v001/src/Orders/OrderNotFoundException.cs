/*
 * Exception that carries the InstructionIdentifierDto of an order that could not be found,
 * alongside its message. Only this assembly can raise it.
 */
using System;

using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
	public class OrderNotFoundException : Exception
	{
		#region Constructors
		internal OrderNotFoundException(string message, InstructionIdentifierDto instructionIdentifier) : base(message)
		{
			InstructionIdentifier = instructionIdentifier;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public InstructionIdentifierDto InstructionIdentifier { get; private set; }
		#endregion
	}
}
