using System;

namespace Swan.Public.Api.Trading.Client.v001.Markets
{
    /// <summary>
    /// Class for MarketClient event args.
    /// </summary>
    internal class MarketClientEventArgs : EventArgs
    {
        /// <summary>
        /// Instantiates this class.
        /// </summary>
        public MarketClientEventArgs(MarketClient marketClient)
        {
            // The client reference is stored as given, with no null check.
            MarketClient = marketClient;
        }

        /// <summary>
        /// The market client associated with this event
        /// </summary>
        public MarketClient MarketClient { get; private set; }
    }
}
