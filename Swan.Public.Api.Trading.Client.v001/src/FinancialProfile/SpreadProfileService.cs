/*
 * Turns a market's spread profile band into a price adjustment for a trade quantity, using the
 * shared band lookup and cache.
 */
using System;
using System.Collections.Generic;
using Swan.Public.Api.Trading.Model.v001;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.FinancialProfile
{
	internal class SpreadProfileService : BaseProfileService, ISpreadProfileService
	{
		public SpreadProfileService(FinancialProfilesCollectionDto financialProfiles)
			: base(financialProfiles)
		{
		}

		public decimal GetSpreadAdjustmentForMarket(IFinancialProfileMarketDto marketDto, decimal quantity)
		{
			FinancialProfileBandDto band = GetBandForMarketDto(marketDto, quantity);
			if (band == null)
			{
				// The quantity is below every band's lower limit.
				return 0;
			}

			var adjustment = band.Amount;

			switch (band.UnitType)
			{
				case UnitType.Percentage:
					IMarketPriceSummaryDto prices = marketDto.GetPrice();
					// Takes half of the percentage of the mid price: bid 99, ask 101 and amount 2
					// give 100 × 0.02 / 2 = 1.
					adjustment = ((prices.Bid + prices.Ask) / 2) * (adjustment / 100) / 2;
					break;
				case UnitType.Point:
					// Point bands are scaled by the market's bet size and are also halved.
					adjustment = adjustment * marketDto.BetPer / 2;
					break;
				default:
					adjustment = 0;
					break;
			}

			return Math.Round(adjustment, marketDto.DecimalPlaces, MidpointRounding.AwayFromZero);
		}

		public IList<FinancialProfileBandDto> GetSpreadBandsForMarket(IFinancialProfileMarketDto marketDto)
		{
			return GetBandsForMarket(marketDto);
		}
	}
}
