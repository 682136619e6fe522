namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.Trade
{
    using System;

    using Trades;

    /// <summary>
    /// A Trade Subscription.
    /// </summary>
    internal interface ITradeSubscription : ISubscription
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Trade.
        /// </summary>
        /// <value>
        /// The Trade.
        /// </value>
        ITrade Trade { get; set; }

        #endregion Properties

        #region Events

        /// <summary>
        /// The Trade Changed Event.
        /// </summary>
        event EventHandler<TradeChangedEventArgs> TradeChanged;

        /// <summary>
        /// The Trade closed Event.
        /// </summary>
        event EventHandler<TradeClosedEventArgs> TradeClosed;

        #endregion Events
    }
}
