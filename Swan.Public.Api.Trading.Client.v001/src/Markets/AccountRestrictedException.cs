/*
 * Exception with no message or extra data of its own. Its public constructor leaves the base
 * Exception's default message in place.
 */
using System;

using Swan.Public.Api.Trading.Client.v001.Markets;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Markets
{
	public class AccountRestrictedException : Exception
	{
		#region Constructors
		public AccountRestrictedException()
		{

		}
		#endregion Constructors

		#region Methods
		#endregion

		#region Properties
		#endregion
	}
}
