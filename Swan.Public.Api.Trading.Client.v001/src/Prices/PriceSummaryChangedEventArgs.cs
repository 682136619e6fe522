/*
 * Event data holding a MarketSummaryDto and giving direct access to its price summary.
 */
using System;

using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Prices
{
    public class PriceSummaryChangedEventArgs
        : EventArgs
    {
        public MarketSummaryDto Market { get; private set; }
        
        /// <summary>
        /// Not stored separately: each read returns whatever Market.Price holds at that moment.
        /// </summary>
        public MarketPriceSummaryDto Price { get { return Market.Price; } }

        internal PriceSummaryChangedEventArgs(MarketSummaryDto market)
        {
            Market = market;
        }
    }
}
