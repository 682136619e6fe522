namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.Market
{
    using System;

    using MarketOrders;
    using Markets;
    using Orders;
    using Prices;
    using Trades;

    /// <summary>
    /// A Market Subscription.
    /// </summary>
    internal interface IMarketSubscription : ISubscription
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Market.
        /// </summary>
        /// <value>
        /// The Market.
        /// </value>
        IMarket Market { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Sets a Band.
        /// </summary>
        /// <param name="quantity">The quantity.</param>
        void SetBand(decimal? quantity);

        #region MarketOrder

        /// <summary>
        /// Called when a Market Order Booking Response has been received.
        /// </summary>
        /// <param name="eventArgs">The event args.</param>
        void OnMarketOrderBookingResponseReceived(MarketOrderBookingResponseEventArgs eventArgs);

        #endregion MarketOrder

        #region Trade

        /// <summary>
        /// Called when a Trade Booking Response has been received.
        /// </summary>
        /// <param name="eventArgs">The event args.</param>
        void OnTradeBookingResponseReceived(TradeBookingResponseEventArgs eventArgs);

        #endregion Trade

        #region Order

        /// <summary>
        /// Called when an Order Booking Response has been received.
        /// </summary>
        /// <param name="eventArgs">The event args.</param>
        void OnOrderBookingResponseReceived(OrderBookingResponseEventArgs eventArgs);

        /// <summary>
        /// Called when an Order Editing Response has been received.
        /// </summary>
        /// <param name="eventArgs">The event args.</param>
        void OnOrderEditingResponseReceived(OrderEditingResponseEventArgs eventArgs);

        /// <summary>
        /// Called when an Order Cancelling Response has been received.
        /// </summary>
        /// <param name="eventArgs">The event args.</param>
        void OnOrderCancellingResponseReceived(OrderCancellingResponseEventArgs eventArgs);

        #endregion Order

        #endregion Methods

        #region Events

        /// <summary>
        /// The Market changed Event.
        /// </summary>
        event EventHandler<MarketChangedEventArgs> MarketChanged;

        /// <summary>
        /// The Market removed Event.
        /// </summary>
        event EventHandler<MarketRemovedEventArgs> MarketRemoved;

        /// <summary>
        /// The Price changed Event.
        /// </summary>
        event EventHandler<PriceChangedEventArgs> PriceChanged;

        #region MarketOrder

        /// <summary>
        /// The MarketOrder Booking Reponse received Event.
        /// </summary>
        event EventHandler<MarketOrderBookingResponseEventArgs> MarketOrderBookingResponseReceived;

        #endregion MarketOrder

        #region Trade

        /// <summary>
        /// The Trade Booking Reponse received Event.
        /// </summary>
        event EventHandler<TradeBookingResponseEventArgs> TradeBookingResponseReceived;

        #endregion Trade

        #region Order

        /// <summary>
        /// The Order Booking Reponse received Event.
        /// </summary>
        event EventHandler<OrderBookingResponseEventArgs> OrderBookingResponseReceived;

        /// <summary>
        /// The Order Editing Reponse received Event.
        /// </summary>
        event EventHandler<OrderEditingResponseEventArgs> OrderEditingResponseReceived;

        /// <summary>
        /// The Order Cancelling Reponse received Event.
        /// </summary>
        event EventHandler<OrderCancellingResponseEventArgs> OrderCancellingResponseReceived;

        #endregion Order

        #endregion Events
    }
}
