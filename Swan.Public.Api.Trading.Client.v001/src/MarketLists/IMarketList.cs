namespace Swan.Public.Api.Trading.Client.v001.MarketLists
{
    using System;
    using System.Collections.Generic;

    using Markets;
    using Prices;
    using Swan.Public.Api.Trading.Model.v001;
    using Swan.Public.Api.Trading.Model.v001.Interfaces;

    /// <summary>
    /// Interface for the Client Market List View.
    /// </summary>
    public interface IMarketList : IMarketListDto, IEnumerable<MarketSummaryDto>, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the children Market List Views.
        /// </summary>
        /// <value>
        /// The children Market List Views.
        /// </value>
        IEnumerable<IMarketList> Children { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets a Market from the Market List View.
        /// </summary>
        /// <param name="id">The Market Id.</param>
        /// <returns>The Market or null if not found.</returns>
        IMarket GetMarket(int id);

        #endregion Methods

        #region Events

        /// <summary>
        /// The Market List collection changed Event.
        /// </summary>
        event EventHandler<MarketListCollectionChangedEventArgs> MarketListCollectionChanged;

        /// <summary>
        /// The Market changed Event.
        /// </summary>
        event EventHandler<MarketSummaryChangedEventArgs> MarketChanged;

        /// <summary>
        /// The Price changed Event.
        /// </summary>
        event EventHandler<PriceSummaryChangedEventArgs> PriceChanged;

        /// <summary>
        /// The Market List disposing Event.
        /// </summary>
        event EventHandler<MarketListDisposingEventArgs> MarketListDisposing;

        #endregion Events
    }
}
