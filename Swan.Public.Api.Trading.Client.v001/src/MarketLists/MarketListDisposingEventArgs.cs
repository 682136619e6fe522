/*
 * Event data carrying the market list that is being disposed. Only code inside this assembly can
 * create it, through the internal constructor.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.MarketLists;

namespace Swan.Public.Api.Trading.Client.v001.MarketLists
{
	public class MarketListDisposingEventArgs : EventArgs
	{
		#region Constructors
		internal MarketListDisposingEventArgs(IMarketList marketList)
		{
			MarketList = marketList;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public IMarketList MarketList { get; private set; }
		#endregion
	}
}
