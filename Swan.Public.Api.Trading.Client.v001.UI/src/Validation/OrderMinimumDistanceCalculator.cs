/*
 * Works out the minimum distance, in points, that a stop order must keep from the market, picking
 * a guaranteed-stop rule or a spread-based rule. For guaranteed stops it takes the larger of the
 * rounded spread and the guaranteed minimum, which is either fixed points or a percentage of a
 * price. For other stops it adds the spread times a factor to the rounded spread. All inputs are
 * read from the MarketViewModel and SpreadCalculator.
 */
#region Usings

using System;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

#endregion

namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    public class OrderMinimumDistanceCalculator
    {
        public static TradeDirection Opposite(TradeDirection direction)
        {
            if (direction == TradeDirection.None) throw new ArgumentException("Direction cannot be none", "direction");
            // Any direction other than Buy yields Buy, so Sell maps to Buy and Buy maps to Sell.
            return direction != TradeDirection.Buy ? TradeDirection.Buy : TradeDirection.Sell;
        }

        public static decimal CalculateMinStopDistance(MarketViewModel marketViewModel, bool isGuaranteed,
            decimal minNonGtdOrderDistanceSpreadFactor, TradeDirection orderDirection, decimal? standaloneOrderLevel)
        {
            if (isGuaranteed)
            {
                return Math.Max(
                    GetMinimumGuarantedOrderDistanceInPoints(marketViewModel, orderDirection, standaloneOrderLevel),
                    GetRoundedSpreadInPoints(marketViewModel));
            }
            // Example: spread 2 points, factor 1.5, DecimalPlaces 1 gives 3.0 plus 2.0, so 5.0.
            return GetMinimumOrderDistance(marketViewModel, minNonGtdOrderDistanceSpreadFactor) +
                   GetRoundedSpreadInPoints(marketViewModel);
        }

        public static decimal GetMinimumOrderDistance(MarketViewModel marketViewModel,
            decimal minNonGtdOrderDistanceSpreadFactor)
        {
            return Math.Round(
                SpreadCalculator.GetSpreadInPoints(marketViewModel)*minNonGtdOrderDistanceSpreadFactor,
                marketViewModel.DecimalPlaces, MidpointRounding.AwayFromZero);
        }

        public static decimal GetMinimumGuarantedOrderDistanceAsPrice(MarketViewModel vm,
            TradeDirection orderDirection)
        {
            // A points distance is scaled by BetPer into a price. A percentage distance is taken
            // from the bid for buy orders and from the ask for sell orders.
            if (vm.GuaranteedMinDistanceType == Model.v001.DistanceType.Points)
                return Math.Round(vm.GuaranteedMinDistance*vm.BetPer, vm.DecimalPlaces, MidpointRounding.AwayFromZero);

            return orderDirection == TradeDirection.Buy
                ? Math.Round(vm.GuaranteedMinDistance/100M*vm.Market.Price.Bid, vm.DecimalPlaces,
                    MidpointRounding.AwayFromZero)
                : Math.Round(vm.GuaranteedMinDistance/100M*vm.Market.Price.Ask, vm.DecimalPlaces,
                    MidpointRounding.AwayFromZero);
        }

        private static decimal GetMinimumGuarantedOrderDistanceInPoints(MarketViewModel vm,
            TradeDirection orderDirection, decimal? level)
        {
            if (vm.GuaranteedMinDistanceType == Model.v001.DistanceType.Points)
                return vm.GuaranteedMinDistance;

            return orderDirection == TradeDirection.Buy
                ? ConvertPercentageOfPriceToPoints(vm.GuaranteedMinDistance, level ?? vm.Market.Price.Bid, vm.BetPer,
                    vm.TradableDecimalPrecision)
                : ConvertPercentageOfPriceToPoints(vm.GuaranteedMinDistance, level ?? vm.Market.Price.Ask, vm.BetPer,
                    vm.TradableDecimalPrecision);
        }

        private static decimal ConvertPercentageOfPriceToPoints(decimal percentage, decimal price, decimal betPer, int decimalPlaces)
        {
            // The calculation passes through double because Math.Pow and Math.Ceiling are used on
            // double values here.
            double points = (double) (percentage/100M*price/betPer);
            double scale = Math.Pow(10, decimalPlaces);
            // Rounds up, so the minimum is never understated: 0.123 points at precision 2 scales
            // to 12.3, its ceiling is 13, and the result is 0.13.
            return (decimal) (Math.Ceiling(points*scale)/scale);
        }

        private static decimal GetRoundedSpreadInPoints(MarketViewModel marketViewModel)
        {
            return Math.Round(
                SpreadCalculator.GetSpreadInPoints(marketViewModel), marketViewModel.DecimalPlaces,
                MidpointRounding.AwayFromZero);
        }
    }
}
