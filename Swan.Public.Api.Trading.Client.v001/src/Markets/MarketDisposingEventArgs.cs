/*
 * Event data carrying the market that is being disposed. Only code in this assembly can create it,
 * through the internal constructor.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.Markets;

namespace Swan.Public.Api.Trading.Client.v001.Markets
{
	public class MarketDisposingEventArgs : EventArgs
	{
		#region Constructors
		internal MarketDisposingEventArgs(IMarket market)
		{
			Market = market;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public IMarket Market { get; private set; }
		#endregion
	}
}
