/*
 * Event data carrying a MarketSummaryDto after a change. The value is set once by the internal
 * constructor and is read-only outside this class.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Markets
{
	public class MarketSummaryChangedEventArgs : EventArgs
	{
		#region Constructors
		internal MarketSummaryChangedEventArgs(MarketSummaryDto market)
		{
			Market = market;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public MarketSummaryDto Market { get; private set; }
		#endregion
	}
}
