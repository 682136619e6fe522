/*
 * Event data carrying a MarketDto, with Price as a shortcut to that market's current price.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.Prices;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Prices
{
	public class PriceChangedEventArgs : EventArgs
	{
		#region Constructors
		internal PriceChangedEventArgs(MarketDto market)
		{
			Market = market;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public MarketDto Market { get; private set; }

		/// <summary>
		/// The price is read from Market on every access and is never stored, so it reflects
		/// whatever the MarketDto holds at that moment. A null Market makes this getter throw.
		/// </summary>
		public MarketPriceDto Price
		{
			get { return Market.Price; }
		}
		#endregion
	}
}
