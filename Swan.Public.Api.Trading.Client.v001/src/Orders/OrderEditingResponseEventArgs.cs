/*
 * Event data carrying an OrderEditingResponseDto. In that response, the edited order may be null
 * when the update lacked required fields.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
	public class OrderEditingResponseEventArgs : EventArgs
	{
		#region Constructors
		internal OrderEditingResponseEventArgs(OrderEditingResponseDto orderEditingResponse)
		{
			OrderEditingResponse = orderEditingResponse;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public OrderEditingResponseDto OrderEditingResponse { get; private set; }
		#endregion
	}
}
