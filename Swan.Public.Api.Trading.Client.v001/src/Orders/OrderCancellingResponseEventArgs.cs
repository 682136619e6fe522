/*
 * Event data carrying the OrderCancellingResponseDto of an order cancellation. Only this assembly
 * can create it, and the response cannot be replaced from outside.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
	public class OrderCancellingResponseEventArgs : EventArgs
	{
		#region Constructors
		internal OrderCancellingResponseEventArgs(OrderCancellingResponseDto orderCancellingResponse)
		{
			OrderCancellingResponse = orderCancellingResponse;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public OrderCancellingResponseDto OrderCancellingResponse { get; private set; }
		#endregion
	}
}
