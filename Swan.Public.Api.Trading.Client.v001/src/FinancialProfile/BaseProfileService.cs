/*
 * Finds the bands of a financial profile for a market and the band that applies to a trade size. A
 * market takes the first profile that lists its id, or else the default profile. Its bands are
 * sorted by lower limit and cached per market id under a lock.
 */
using System.Collections.Generic;
using System.Linq;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.FinancialProfile
{
	internal abstract class BaseProfileService
	{
		private readonly FinancialProfileDto defaultProfile;
		private readonly IList<FinancialProfileDto> profiles;
		private readonly object locker = new object();
		private readonly IDictionary<int, IList<FinancialProfileBandDto>> marketToBandsMap = new Dictionary<int, IList<FinancialProfileBandDto>>();

		protected BaseProfileService(FinancialProfilesCollectionDto financialProfiles)
		{
			lock (locker)
			{
				profiles = financialProfiles.MarketProfiles ?? new List<FinancialProfileDto>(0);
				defaultProfile = financialProfiles.DefaultProfile;
			}
		}

		protected IList<FinancialProfileBandDto> GetBandsForMarket(IFinancialProfileMarketDto marketDto)
		{
			lock (locker)
			{
				IList<FinancialProfileBandDto> bands;
				if (marketToBandsMap.TryGetValue(marketDto.Id, out bands))
				{
					return bands;
				}

				FinancialProfileDto profile = profiles.FirstOrDefault(p => p.MarketIDs != null && p.MarketIDs.Contains(marketDto.Id)) ?? defaultProfile;

				bands = profile.Bands.OrderBy(x => x.LowerLimit).ToList();

				marketToBandsMap[marketDto.Id] = bands;

				return bands;
			}
		}

		protected FinancialProfileBandDto GetBandForMarketDto(IFinancialProfileMarketDto marketDto, decimal quantity)
		{
			IList<FinancialProfileBandDto> bands = GetBandsForMarket(marketDto);
			// Takes the last band whose lower limit is at most the absolute quantity: limits 0, 10
			// and 50 with quantity -20 give the 10 band; if there is no such band, the result is
			// null.
			return bands.LastOrDefault(x => x.LowerLimit <= System.Math.Abs(quantity));
		}
	}
}
