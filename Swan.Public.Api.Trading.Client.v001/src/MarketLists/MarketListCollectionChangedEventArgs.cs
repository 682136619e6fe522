using System;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001.MarketLists
{
    /// <summary>
    /// Class for market list collection changed event args.
    /// </summary>
    public class MarketListCollectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The market associated with this event
        /// </summary>
        public MarketSummaryDto Market { get; private set; }

        /// <summary>
        ///  Collection action taken
        /// </summary>
        public CollectionAction Action { get; private set; }

        /// <summary>
        /// Instantiates this class.
        /// </summary>
        internal MarketListCollectionChangedEventArgs(MarketSummaryDto market, CollectionAction action)
        {
            // Both values are set only here and are read-only to consumers afterwards.
            Market = market;
            Action = action;
        }
    }
}
