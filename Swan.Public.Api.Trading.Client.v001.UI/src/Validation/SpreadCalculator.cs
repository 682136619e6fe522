/*
 * Gives the bid/ask spread in points by dividing the price difference by BetPer. A zero BetPer
 * throws DivideByZeroException.
 */
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.Validation
{
    public class SpreadCalculator
    {
        public static decimal GetSpreadInPoints(MarketViewModel marketViewModel)
        {
            return (marketViewModel.Market.Price.Ask - marketViewModel.Market.Price.Bid) / marketViewModel.BetPer;
        }
    }
}
