/*
 * Exception that carries the integer id of a market that could not be found, alongside its
 * message. Only this assembly can raise it.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.Markets;

namespace Swan.Public.Api.Trading.Client.v001.Markets
{
	public class MarketNotFoundException : Exception
	{
		#region Constructors
		internal MarketNotFoundException(string message, int id) : base(message)
		{
			Id = id;
		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		public int Id { get; private set; }
		#endregion
	}
}
