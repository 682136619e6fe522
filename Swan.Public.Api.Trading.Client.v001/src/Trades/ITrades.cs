namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    using System;
    using System.Collections.Generic;

    using Swan.Public.Api.Trading.Model.v001.Booking;

    /// <summary>
    /// Interface for the Client Trades collection.
    /// </summary>
    public interface ITrades : IEnumerable<TradeDto>, IDisposable
    {
        #region Methods

        /// <summary>
        /// Gets a Trade.
        /// </summary>
        /// <param name="id">The Trade Id.</param>
        /// <returns>The Trade; a Trade that is not found throws TradeNotFoundException.</returns>
        ITrade GetTrade(InstructionIdentifierDto id);

        #endregion Methods

        #region Events

        /// <summary>
        /// The Trades collection changed Event.
        /// </summary>
        event EventHandler<TradesCollectionChangedEventArgs> TradesCollectionChanged;

        /// <summary>
        /// The Trade changed Event.
        /// </summary>
        event EventHandler<TradeChangedEventArgs> TradeChanged;

        /// <summary>
        /// The Trades disposing Event.
        /// </summary>
        event EventHandler<TradesDisposingEventArgs> TradesDisposing;

        #endregion Events
    }
}
