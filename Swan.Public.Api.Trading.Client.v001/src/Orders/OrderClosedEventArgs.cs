/*
 * Event data carrying the OrderDto of a closed order. The value is set once by the internal
 * constructor and is read-only outside this class.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.Orders;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
	public class OrderClosedEventArgs : EventArgs
	{
		#region Constructors
		internal OrderClosedEventArgs(OrderDto order)
		{
			Order = order;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public OrderDto Order { get; private set; }
		#endregion
	}
}
