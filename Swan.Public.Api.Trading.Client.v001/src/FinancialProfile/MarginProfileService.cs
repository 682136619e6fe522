/*
 * Exposes margin bands for a market through the shared profile lookup, which caches the sorted
 * band list per market id and falls back to the default profile.
 */
using System.Collections.Generic;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.FinancialProfile
{
	internal class MarginProfileService : BaseProfileService, IMarginProfileService
	{
		public MarginProfileService(FinancialProfilesCollectionDto financialProfiles)
			: base(financialProfiles)
		{
		}

		public IList<FinancialProfileBandDto> GetMarginBandsForMarket(IFinancialProfileMarketDto marketDto)
		{
			return GetBandsForMarket(marketDto);
		}
	}
}
