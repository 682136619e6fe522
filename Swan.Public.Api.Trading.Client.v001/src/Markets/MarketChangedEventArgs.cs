/*
 * Event data holding one MarketDto, set once when the event data is created.
 */
using System;

using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.Markets
{
    public class MarketChangedEventArgs
        : EventArgs
    {
        public MarketDto Market { get; private set; }

        /// <summary>
        /// Internal, so only this assembly can create instances; the market is stored as passed in.
        /// </summary>
        internal MarketChangedEventArgs(MarketDto market)
        {
            Market = market;
        }
    }
}
