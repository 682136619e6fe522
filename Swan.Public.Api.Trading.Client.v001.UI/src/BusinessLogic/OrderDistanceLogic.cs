/*
 * Turns an order level into a stop distance. A sell uses bid minus level and a buy uses level
 * minus ask, divided by BetPer and rounded to two places away from zero. Example: bid 100.5, level
 * 100, BetPer 0.1 gives 5 for a sell.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;
using Swan.Public.Api.Trading.Model.v001.Interfaces;

namespace Swan.Public.Api.Trading.Client.v001.UI.BusinessLogic
{
    public class OrderDistanceLogic
    {
        public static decimal GetStopDistanceForOrder(decimal level, MarketViewModel marketViewModel, TradeDirection orderDirection)
        {
            return Math.Round((orderDirection == TradeDirection.Sell
                ? marketViewModel.Market.Price.Bid - level
                : level - marketViewModel.Market.Price.Ask) / marketViewModel.BetPer,
                2,
                MidpointRounding.AwayFromZero);
        }
    }
}
