/*
 * Exception that carries the id of a market list that could not be found, alongside its message.
 * Only this assembly can raise it.
 */
using System;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.MarketLists
{
	public class MarketListNotFoundException : Exception
	{
		#region Constructors
		internal MarketListNotFoundException(string message, MarketListIdDto id) : base(message)
		{
			Id = id;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public MarketListIdDto Id { get; private set; }
		#endregion
	}
}
