/*
 * Turns a market's current ask (for stop) or bid (for limit) into a whole-number distance by
 * dividing by BetPer and rounding up. For example, ask 105.2 with BetPer 0.5 gives 210.4, which
 * becomes 211. A BetPer of zero throws DivideByZeroException.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    public class DistanceCalculator
    {
        public static decimal GetMaxStopDistance(MarketViewModel marketViewModel)
        {
            return GetRoundedDistance(marketViewModel.Price.Ask.Value, marketViewModel.BetPer);
        }

        public static decimal GetMaxLimitDistance(MarketViewModel marketViewModel)
        {
            return GetRoundedDistance(marketViewModel.Price.Bid.Value, marketViewModel.BetPer);
        }

        private static decimal GetRoundedDistance(decimal from, decimal betPer)
        {
            return Math.Round(Math.Ceiling(from / betPer), 0);
        }
    }
}
