namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.MarketList
{
    using System;
    using System.Collections.Generic;

    using MarketLists;
    using Markets;
    using Prices;

    using Swan.Public.Api.Trading.Model.v001;

    /// <summary>
    /// A MarketList Subscription.
    /// </summary>
    internal interface IMarketListSubscription : ISubscription
    {
        #region Properties

        /// <summary>
        /// Gets the Markets.
        /// </summary>
        /// <value>
        /// The Markets.
        /// </value>
        IEnumerable<MarketSummaryDto> Markets { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets a Market.
        /// </summary>
        /// <param name="id">The Market Id.</param>
        /// <returns>The Market.</returns>
        MarketSummaryDto GetMarket(int id);

        #endregion Methods

        #region Events

        /// <summary>
        /// The MarketList Collection Changed Event.
        /// </summary>
        event EventHandler<MarketListCollectionChangedEventArgs> MarketListCollectionChanged;

        /// <summary>
        /// The Market Changed Event.
        /// </summary>
        event EventHandler<MarketSummaryChangedEventArgs> MarketChanged;

        /// <summary>
        /// The Price Changed Event.
        /// </summary>
        event EventHandler<PriceSummaryChangedEventArgs> PriceChanged;

        #endregion Events
    }
}
