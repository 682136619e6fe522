namespace Swan.Public.Api.Trading.Client.v001.MarketLists
{
    using System;
    using System.Collections.Generic;

    using Swan.Public.Api.Trading.Model.v001;

    /// <summary>
    /// Interface for the Client Markets object.
    /// </summary>
    public interface IMarketLists : IEnumerable<IMarketList>, IDisposable
    {
        #region Methods

        /// <summary>
        /// Gets all the Market Group Market Lists.
        /// </summary>
        /// <returns>A collection of Market Group Market Lists.</returns>
        List<IMarketList> GetMarketGroups();

        /// <summary>
        /// Gets all the System Watchlist Market Lists.
        /// </summary>
        /// <returns>A collection of System Watchlist Market Lists.</returns>
        List<IMarketList> GetSystemWatchlists();

        /// <summary>
        /// Gets all the User Watchlist Market Lists.
        /// </summary>
        /// <returns>A collection of User Watchlist Market Lists.</returns>
        List<IMarketList> GetUserWatchlists();

        /// <summary>
        /// Gets the Market List for the specified id.
        /// </summary>
        /// <param name="id">The Market List id.</param>
        /// <returns>A Market List.</returns>
        IMarketList GetMarketList(MarketListIdDto id);

        /// <summary>
        /// Gets a temporary Market List containing the specified Markets.
        /// </summary>
        /// <param name="marketIds">The Market IDs.</param>
        /// <returns>A Market List.</returns>
        IMarketList GetMarkets(params int[] marketIds);

        #endregion Methods
    }
}
