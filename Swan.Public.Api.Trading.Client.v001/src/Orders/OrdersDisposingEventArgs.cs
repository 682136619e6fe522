/*
 * Event data carrying the orders collection that is being disposed. Only code inside this assembly
 * can create it, through the internal constructor.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.MarketLists;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
	public class OrdersDisposingEventArgs : EventArgs
	{
		#region Constructors
		internal OrdersDisposingEventArgs(IOrders orders)
		{
			Orders = orders;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public IOrders Orders { get; private set; }
		#endregion
	}
}
