/*
 * Event data carrying the order object that is being disposed. Only code inside this assembly can
 * create it, through the internal constructor.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.Orders;

namespace Swan.Public.Api.Trading.Client.v001.Orders
{
	public class OrderDisposingEventArgs : EventArgs
	{
		#region Constructors
		internal OrderDisposingEventArgs(IOrder order)
		{
			Order = order;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public IOrder Order { get; private set; }
		#endregion
	}
}
