namespace Swan.Public.Api.Trading.Client.v001.Trades
{
    using System;

    using Markets;
    using Orders;

    using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

    /// <summary>
    /// Interface for the Client Trade.
    /// </summary>
    public interface ITrade : ITradeDto, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the Market.
        /// </summary>
        /// <value>
        /// The Market.
        /// </value>
        IMarket Market { get; }

        /// <summary>
        /// Gets the linked Orders.
        /// </summary>
        /// <value>
        /// The linked Orders.
        /// </value>
        IOrders LinkedOrders { get; }

        #endregion Properties

        #region Events

        /// <summary>
        /// The Trade changed Event.
        /// </summary>
        event EventHandler<TradeChangedEventArgs> TradeChanged;

        /// <summary>
        /// The Trade closed Event.
        /// </summary>
        event EventHandler<TradeClosedEventArgs> TradeClosed;

        /// <summary>
        /// The Trade disposing Event.
        /// </summary>
        event EventHandler<TradeDisposingEventArgs> TradeDisposing;

        #endregion Events
    }
}
