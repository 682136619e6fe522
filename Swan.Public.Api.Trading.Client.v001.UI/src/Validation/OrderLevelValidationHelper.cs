/*
 * Decides whether a stop or limit order level is far enough from the current bid/ask to be
 * accepted, for both linked orders and standalone orders. Each view-model overload pulls out the
 * guarantee flag, level, direction and market, then forwards to one core method per kind. The core
 * method infers Stop or Limit from where the level sits against the reference price, unless an
 * order type is passed in. It then maps type and direction to a GreaterThan or LessThan test and
 * compares the level with the top or bottom boundary. Boundaries come from the market's Bid, Ask,
 * BetPer and minimum distances at call time. The result returns the verdict, the operator, both
 * boundaries and the active boundary.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    public class OrderLevelValidationHelper
    {      
        /// <summary>
        /// For a new linked order the type is inferred from the level. When editing, the next
        /// overload passes the existing order's type instead.
        /// </summary>
        public OrderValidationResult GetValidationResultForLinkedOrder(decimal minSpreadFactor, LinkedOrderBookingRequestViewModel vm)
        {
            return GetValidationResultForLinkedOrder(vm.IsGuaranteedStop, vm.Level.Value, minSpreadFactor, vm.MarketBuySellViewModel.Direction, vm.MarketViewModel);
        }

        public OrderValidationResult GetValidationResultForLinkedOrder(decimal minSpreadFactor, EditLinkedOrderViewModel vm)
        {
            return GetValidationResultForLinkedOrder(vm.EditableOrder.IsGuaranteed, vm.EditableOrder.Level, minSpreadFactor, vm.MarketBuySellViewModel.Direction, vm.MarketViewModel, vm.EditableOrder.OrderType);
        }

        /// <summary>
        /// The linked boundaries widen both sides of the market by the spread plus the minimum gap.
        /// Example: Bid 100, Ask 101, BetPer 1 and gap 2 give spread 1, top 100+1+2 = 103 and
        /// bottom 101-1-2 = 98. A buy at 104 is inferred as a Stop, tested with GreaterThan against
        /// 103, and passes.
        /// </summary>
        public OrderValidationResult GetValidationResultForLinkedOrder(bool isGuaranteed, decimal level, decimal minSpreadFactor, TradeDirection orderDirection,
                                                                        MarketViewModel marketViewModel, OrderType? orderType = null)
        {
            var minPriceGap = GetMinimumPriceGapForOrder(isGuaranteed, minSpreadFactor, marketViewModel, orderDirection);

            decimal referencePrice;

            // SpreadCalculator divides by BetPer, so multiplying by BetPer returns the spread in
            // price units again: Ask 101, Bid 100 and BetPer 0.5 give 2 points, which is 1 in
            // price.
            var spread = SpreadCalculator.GetSpreadInPoints(marketViewModel)*marketViewModel.BetPer;

            // BUY (Take Profit) vs BUY (Stop) vs SELL (Take Profit) vs SELL (Stop)
            decimal topBoundary, bottomBoundary;
            // A guaranteed stop on a market with a positive guaranteed minimum distance uses the
            // larger of spread and gap instead of their sum. With the numbers above this narrows
            // the band to top 102 and bottom 99.
            if (isGuaranteed && GuaranteedMinimumDistanceApplies(marketViewModel))
            {
                topBoundary = marketViewModel.Market.Price.Bid + Math.Max(spread, minPriceGap);
                bottomBoundary = marketViewModel.Market.Price.Ask - Math.Max(spread, minPriceGap);
            }
            else
            {
                topBoundary = marketViewModel.Market.Price.Bid + spread + minPriceGap;
                bottomBoundary = marketViewModel.Market.Price.Ask - spread - minPriceGap;
            }

            if (orderDirection == TradeDirection.Buy)
            {
                referencePrice = marketViewModel.Market.Price.Ask;
                // Without an explicit type, a buy at or above Ask is a Stop and a buy below Ask is
                // a Limit.
                orderType = orderType ?? (level >= referencePrice ? OrderType.Stop : OrderType.Limit);
            }
            else
            {
                referencePrice = marketViewModel.Market.Price.Bid;
                // Without an explicit type, a sell at or below Bid is a Stop and a sell above Bid
                // is a Limit.
                orderType = orderType ?? (level <= referencePrice ? OrderType.Stop : OrderType.Limit);
            }
            

            // calculated boundaries are always horizontal and always to be rounded up/down (e.g. if contract is X.0, no need to say expected should be X.1)
            bottomBoundary = Math.Round(bottomBoundary, marketViewModel.DecimalPlaces, MidpointRounding.AwayFromZero);
            // AwayFromZero sends a midpoint such as 98.25 at one decimal place to 98.3 rather than
            // the even 98.2.
            topBoundary = Math.Round(topBoundary, marketViewModel.DecimalPlaces, MidpointRounding.AwayFromZero);

            // Rounding happens before the active boundary is chosen, so the comparison and the
            // returned boundaries use the same rounded values.
            var buyVsSellOperator = GetOrderDirectionOperator(orderType.Value, orderDirection);
            var activeBoundary = buyVsSellOperator == OrderDirectionOperator.GreaterThan ? topBoundary : bottomBoundary;
            var highOrLowOk = buyVsSellOperator == OrderDirectionOperator.GreaterThan ? level >= activeBoundary : level <= activeBoundary;
            // The level must be strictly positive, so zero fails even when it is on the correct
            // side of the boundary.
            var notNegative = level > 0;

            return new OrderValidationResult(highOrLowOk && notNegative, buyVsSellOperator, topBoundary, bottomBoundary, activeBoundary);
        }

        /// <summary>
        /// Only a strictly positive GuaranteedMinDistance switches the linked boundaries to the
        /// max-based form.
        /// </summary>
        private bool GuaranteedMinimumDistanceApplies(MarketViewModel marketViewModel)
        {
            return marketViewModel.GuaranteedMinDistance > 0;
        }

        /// <summary>
        /// When editing, the stored guarantee flag and order type are passed through, so the type
        /// is not inferred from the level.
        /// </summary>
        public OrderValidationResult GetValidationResultForStandaloneOrder(decimal minSpreadFactor,
            EditOrderViewModel vm)
        {
            return GetValidationResultForStandaloneOrder(vm.EditableOrder.IsGuaranteed, vm.EditableOrder.Level,
                minSpreadFactor, vm.MarketBuySellViewModel.Direction, vm.MarketViewModel, vm.EditableOrder.OrderType);
        }

        public OrderValidationResult GetValidationResultForStandaloneOrder(decimal minSpreadFactor,
            OrderBookingRequestViewModel vm)
        {
            // New standalone bookings are always checked as non-guaranteed, with the type inferred
            // from the level.
            return GetValidationResultForStandaloneOrder(false, vm.Level.Value,
                minSpreadFactor, vm);
        }

        public OrderValidationResult GetValidationResultForStandaloneOrder(bool isGuaranteedStop,
            decimal level, decimal minSpreadFactor, TradingViewModelBase vm)
        {
            return GetValidationResultForStandaloneOrder(isGuaranteedStop, level,
                minSpreadFactor, vm.MarketBuySellViewModel.Direction, vm.MarketViewModel);
        }

        /// <summary>
        /// Unlike the linked path, these boundaries do not add the spread. For a buy, both
        /// boundaries are anchored on Ask; for a sell, both are anchored on Bid.
        /// </summary>
        public OrderValidationResult GetValidationResultForStandaloneOrder(bool isGuaranteedStop,
            decimal level, decimal minSpreadFactor, TradeDirection direction, MarketViewModel marketViewModel, OrderType? orderType = null)
        {
            var bottomBoundary = GetBottomBoundary(isGuaranteedStop, minSpreadFactor, marketViewModel, direction);
            var topBoundary = GetTopBoundary(isGuaranteedStop, minSpreadFactor, marketViewModel, direction);

            // BUY (Take Profit) vs BUY (Stop) vs SELL (Take Profit) vs SELL (Stop)
            decimal referencePrice;

            if (direction == TradeDirection.Buy)
            {
                referencePrice = marketViewModel.Market.Price.Ask;
                orderType = orderType ?? (level >= referencePrice ? OrderType.Stop : OrderType.Limit);
            }
            else
            {
                referencePrice = marketViewModel.Market.Price.Bid;
                // For a sell, a level at or above Bid is a Limit and a level below Bid is a Stop,
                // so a level exactly at Bid becomes a Limit here.
                orderType = orderType ?? (level >= referencePrice ? OrderType.Limit : OrderType.Stop);
            }

            var buyVsSellOperator = GetOrderDirectionOperator(orderType.Value, direction);
            var activeBoundary = buyVsSellOperator == OrderDirectionOperator.GreaterThan ? topBoundary : bottomBoundary;
            var highOrLowOk = buyVsSellOperator == OrderDirectionOperator.GreaterThan ? level >= activeBoundary : level <= activeBoundary;
            var notNegative = level > 0;

            return new OrderValidationResult(highOrLowOk && notNegative, buyVsSellOperator, topBoundary, bottomBoundary, activeBoundary);
        }

        /// <summary>
        /// The bottom boundary for a buy is Ask minus the non-guaranteed distance, without
        /// consulting the guarantee flag. For a sell it is Bid minus the order gap.
        /// </summary>
        public decimal GetBottomBoundary(bool isGuaranteedStop, decimal minNonGtdOrderDistanceSpreadFactor,
            MarketViewModel marketViewModel, TradeDirection direction)
        {
            return (direction == TradeDirection.Buy)
                ? GetMaximumLevelForBuyLimit(marketViewModel, minNonGtdOrderDistanceSpreadFactor)
                : GetMaximumLevelForSellStop(isGuaranteedStop, minNonGtdOrderDistanceSpreadFactor, marketViewModel, direction);
        }

        /// <summary>
        /// The top boundary is Ask plus the gap for a buy and Bid plus the gap for a sell. Example
        /// with Bid 100, Ask 101 and gap 2: buy top is 103, sell top is 102, and sell bottom is 98.
        /// </summary>
        public decimal GetTopBoundary(bool isGuaranteedStop, decimal minNonGtdOrderDistanceSpreadFactor, MarketViewModel marketViewModel, TradeDirection direction)
        {
            return (direction == TradeDirection.Buy)
                ? GetMinimumLevelForBuyStop(marketViewModel, minNonGtdOrderDistanceSpreadFactor, isGuaranteedStop,
                    direction)
                : GetMinimumLevelForSellLimit(isGuaranteedStop, marketViewModel,minNonGtdOrderDistanceSpreadFactor, direction);
        }

        /// <summary>
        /// The result is rounded to the market's decimal places, with midpoints rounded away from
        /// zero.
        /// </summary>
        public decimal GetMinimumLevelForSellLimit(bool isGuaranteedStop, MarketViewModel marketViewModel,
            decimal minNonGtdOrderDistanceSpreadFactor, TradeDirection direction)
        {   // sell limit above market
            return Math.Round(marketViewModel.Market.Price.Bid +
                              GetMinimumPriceGapForOrder(isGuaranteedStop, minNonGtdOrderDistanceSpreadFactor,
                                  marketViewModel, direction),
                marketViewModel.DecimalPlaces, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Math.Round with only a digit count rounds midpoints to even, so 98.25 at one place gives
        /// 98.2 here.
        /// </summary>
        private static decimal GetMaximumLevelForSellStop(bool isGuaranteedStop,
            decimal minNonGtdOrderDistanceSpreadFactor, MarketViewModel marketViewModel, TradeDirection direction)
        {   // sell stop below market
            return Math.Round(
                marketViewModel.Market.Price.Bid -
                GetMinimumPriceGapForOrder(isGuaranteedStop, minNonGtdOrderDistanceSpreadFactor, marketViewModel, direction),
                marketViewModel.DecimalPlaces);
        }

        /// <summary>
        /// The calculator's distance times BetPer is used directly, so a guaranteed stop gets the
        /// same buy bottom boundary as an ordinary order.
        /// </summary>
        private static decimal GetMaximumLevelForBuyLimit(MarketViewModel marketViewModel,
            decimal minNonGtdOrderDistanceSpreadFactor)
        {   // buy limit below market
            var orderMinimumDistance =
                OrderMinimumDistanceCalculator.GetMinimumOrderDistance(marketViewModel,
                    minNonGtdOrderDistanceSpreadFactor) * marketViewModel.BetPer; // betper corrects for barriers
            return
                Math.Round(marketViewModel.Market.Price.Ask - orderMinimumDistance, marketViewModel.DecimalPlaces);
        }

        /// <summary>
        /// Ask plus the order gap, taking the guaranteed distance first when the stop is flagged,
        /// rounded with midpoints to even.
        /// </summary>
        private static decimal GetMinimumLevelForBuyStop(MarketViewModel marketViewModel,
            decimal minNonGtdOrderDistanceSpreadFactor, bool isGuaranteedStop, TradeDirection direction)
        { // buy stop gte market
            return
                Math.Round(marketViewModel.Market.Price.Ask +
                           GetMinimumPriceGapForOrder(isGuaranteedStop, minNonGtdOrderDistanceSpreadFactor, marketViewModel, direction),
                    marketViewModel.DecimalPlaces);
        }

        /// <summary>
        /// Sell Limit and Buy Stop must be at or above the top boundary (GreaterThan). Sell Stop
        /// and Buy Limit must be at or below the bottom boundary (LessThan).
        /// </summary>
        private OrderDirectionOperator GetOrderDirectionOperator(OrderType orderType,
            TradeDirection orderDirection)
        {
            switch (orderDirection)
            {
                case TradeDirection.Sell:
                    return orderType == OrderType.Limit
                        ? OrderDirectionOperator.GreaterThan
                        : OrderDirectionOperator.LessThan;

                case TradeDirection.Buy:
                    return orderType == OrderType.Limit
                        ? OrderDirectionOperator.LessThan
                        : OrderDirectionOperator.GreaterThan;

                // Any other direction returns the enum's default value, and callers then choose a
                // boundary by comparing that value with GreaterThan.
                default:
                    return default(OrderDirectionOperator);
            }
        }

        /// <summary>
        /// Returns the guaranteed distance, already a price, when the stop is guaranteed and that
        /// distance is non-zero. Otherwise it returns the non-guaranteed distance scaled by BetPer.
        /// </summary>
        private static decimal GetMinimumPriceGapForOrder(bool isGuaranteedStop, decimal minNonGtdOrderDistanceSpreadFactor, MarketViewModel marketViewModel, TradeDirection tradeDirection)
        {
            var minimumPriceGapForOrder = 0.0m;
            if (isGuaranteedStop)
            {
                minimumPriceGapForOrder = OrderMinimumDistanceCalculator.GetMinimumGuarantedOrderDistanceAsPrice(marketViewModel, tradeDirection);                
            }

            // A zero guaranteed distance, or any non-guaranteed order, falls through to the
            // ordinary minimum distance.
            if (minimumPriceGapForOrder == 0.0m)
            {
                minimumPriceGapForOrder = OrderMinimumDistanceCalculator.GetMinimumOrderDistance(marketViewModel,
                        minNonGtdOrderDistanceSpreadFactor) * marketViewModel.BetPer;
            }
            return minimumPriceGapForOrder;
        }
    }
}
