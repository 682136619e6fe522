/*
 * Chooses Stop or Limit from where a level sits against the price. A buy at or above the ask is a
 * stop, below it a limit; a sell at or above the bid is a limit, below it a stop.
 */
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Model.v001.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic
{
    public class OrderTypeLogic
    {
        public static OrderType GetOrderTypeForLevelAndDirection(TradeDirection orderDirection, decimal level, MarketViewModel marketViewModel)
        {
            return orderDirection == TradeDirection.Buy
                ? level >= marketViewModel.Price.Ask.Value ? OrderType.Stop : OrderType.Limit
                : level >= marketViewModel.Price.Bid.Value ? OrderType.Limit : OrderType.Stop;
        }
    }
}
