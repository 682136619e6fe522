/*
 * Event data carrying the MarketDto of a removed market. The value is set once by the internal
 * constructor and is read-only outside this class.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Markets
{
	public class MarketRemovedEventArgs : EventArgs
	{
		#region Constructors
		internal MarketRemovedEventArgs(MarketDto market)
		{
			Market = market;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public MarketDto Market { get; private set; }
		#endregion
	}
}
