namespace Swan.Public.Api.Trading.Client.v001.Markets
{
    using System;
    using System.Collections.Generic;

    using EditableModel.Booking;
    using MarketOrders;
    using Orders;
    using Prices;
    using Trades;

    using Swan.Public.Api.Trading.Model.v001;
    using Swan.Public.Api.Trading.Model.v001.Booking;
    using Swan.Public.Api.Trading.Model.v001.Interfaces;
    using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

    /// <summary>
    /// Interface for Client Markets.
    /// </summary>
    public interface IMarket : IMarketDto, IFinancialProfileMarketDto, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the default Trading Currency.
        /// </summary>
        /// <value>
        /// The default Trading Currency.
        /// </value>
        CurrencyDto DefaultTradingCurrency { get; }

        /// <summary>
        /// Gets the available Trading Currencies.
        /// </summary>
        /// <value>
        /// The available Trading Currencies.
        /// </value>
        IList<CurrencyDto> AvailableTradingCurrencies { get; }

        /// <summary>
        /// Gets a value indicating whether a trade can be placed on this Market.
        /// </summary>
        /// <value>
        /// A value indicating whether a trade can be placed on this Market.
        /// </value>
        bool CanBookTrade { get; }

        /// <summary>
        /// Gets a value indicating whether an order can be placed on this Market.
        /// </summary>
        /// <value>
        /// A value indicating whether an order can be placed on this Market.
        /// </value>
        bool CanPlaceOrder { get; }

        /// <summary>
        /// Gets a value indicating whether a linked order can be placed on this Market.
        /// </summary>
        /// <value>
        /// A value indicating whether a linked order can be placed on this Market.
        /// </value>
        bool CanPlaceLinkedOrder { get; }

        /// <summary>
        /// Gets the URL for the Market chart.
        /// </summary>
        /// <value>
        /// The URL for the Market chart.
        /// </value>
        string Chart { get; }

        #endregion Properties

        #region Methods

        #region MarketOrder

        /// <summary>
        /// Asynchronously submits an Market Order.
        /// </summary>
        /// <param name="lots">The lots.</param>
        /// <param name="stopDistance">The Stop distance.</param>
        /// <param name="limitDistance">The Limit distance.</param>
        /// <param name="trailingStep">The trailing step.</param>
        /// <returns>The response from the booking request.</returns>
        BookingRequestAcknowledgementDto SubmitMarketOrder(decimal lots, PriceDistanceDto stopDistance = null, PriceDistanceDto limitDistance = null, decimal? trailingStep = default(decimal?));

        #endregion MarketOrder

        #region Trade

        /// <summary>
        /// Asynchronously creates or increases the size of a Trade at the current Market Price.
        /// </summary>
        /// <param name="quantity">The quantity in Units.</param>
        /// <param name="currencyId">The Currency Id.</param>
        /// <param name="price">The Price.</param>
        /// <param name="stopDistance">The Stop distance.</param>
        /// <param name="limitDistance">The Limit distance.</param>
        /// <param name="trailingStep">The trailing step.</param>
        /// <param name="forceOpen">If true, force an open as opposed to a close.</param>
        /// <param name="isGuaranteedStop">If true, the Stop is guaranteed.</param>
        /// <returns>The response from the booking request.</returns>
        BookingRequestAcknowledgementDto SubmitTrade(decimal quantity,
            int? currencyId = null,
            MarketPriceDto price = null,
            decimal? stopDistance = null,
            decimal? limitDistance = null,
            decimal? trailingStep = null,
            bool forceOpen = false,
            bool isGuaranteedStop = false);

        /// <summary>
        /// Asynchronously closes the specified Trade at the current Market Price.
        /// </summary>
        /// <param name="trade">The Trade.</param>
        /// <param name="price">The Price.</param>
        /// <param name="quantity">The Trade quantity to close.</param>
        /// <returns>The response from the booking request.</returns>
        BookingRequestAcknowledgementDto CloseTrade(ITradeDto trade, MarketPriceDto price = null, decimal? quantity = null);

        #endregion Trade

        #region Order

        /// <summary>
        /// Asynchronously creates an Order to open or increase an existing position.
        /// </summary>
        /// <param name="quantity">The quantity in Units.</param>
        /// <param name="level">The level.</param>
        /// <param name="price">The Price.</param>
        /// <param name="currencyId">The Currency id.</param>
        /// <param name="contingentStopDistance">The stop distance if to be contingent on the order principal.</param>
        /// <param name="contingentLimitDistance">The limit distance if to be created contingent on the order principal.</param>
        /// <param name="forceOpen">If true, force an open as opposed to a close.</param>
        /// <param name="isGuaranteedStop">If true, the Stop is guaranteed.</param>
        /// <param name="contingentIsGuaranteedStop">If true, the contingent Stop is guaranteed.</param>
        /// <param name="expiryDateTime">The order expiry.</param>
        /// <returns>The response from the booking request.</returns>
        BookingRequestAcknowledgementDto SubmitOrder(decimal quantity,
            decimal level,
            MarketPriceDto price = null,
            int? currencyId = null,
            decimal? contingentStopDistance = null,
            decimal? contingentLimitDistance = null,
            bool forceOpen = false,
            bool isGuaranteedStop = false,
            bool contingentIsGuaranteedStop = false,
            DateTime? expiryDateTime = null);

        /// <summary>
        /// Asynchronously creates an Order to close a position.
        /// </summary>
        /// <param name="trade">The position to close.</param>
        /// <param name="quantity">The quantity in Units.</param>
        /// <param name="level">The level.</param>
        /// <param name="price">The Price.</param>
        /// <param name="trailingStep">The trailing step.</param>
        /// <param name="isGuaranteedStop">If true, the Stop is guaranteed.</param>
        /// <param name="expiryDateTime">The order expiry.</param>
        /// <returns>The response from the booking request.</returns>
        BookingRequestAcknowledgementDto SubmitLinkedOrder(ITradeDto trade,
            decimal quantity,
            decimal level,
            MarketPriceDto price = null,
            decimal? trailingStep = null,
            bool isGuaranteedStop = false,
            DateTime? expiryDateTime = null);

        /// <summary>
        /// Asynchronously edits an Order.
        /// </summary>
        /// <param name="order">The Order.</param>
        /// <param name="price">The Price.</param>
        /// <returns>The response from the booking request.</returns>
        BookingRequestAcknowledgementDto EditOrder(IEditableOrder order, MarketPriceDto price = null);

        /// <summary>
        /// Asynchronously edits a Linked Order.
        /// </summary>
        /// <param name="order">The Order.</param>
        /// <param name="price">The Price.</param>
        /// <returns>The response from the booking request.</returns>
        BookingRequestAcknowledgementDto EditLinkedOrder(IEditableOrder order, MarketPriceDto price = null);

        /// <summary>
        /// Asynchronously cancels an Order.
        /// </summary>
        /// <param name="order">The Order.</param>
        /// <returns>The response from the booking request.</returns>
        BookingRequestAcknowledgementDto CancelOrder(IEditableOrder order);

        /// <summary>
        /// Asynchronously cancels a Linked Order.
        /// </summary>
        /// <param name="order">The Order.</param>
        /// <returns>The response from the booking request.</returns>
        BookingRequestAcknowledgementDto CancelLinkedOrder(IEditableOrder order);

        #endregion Order

        /// <summary>
        /// Sets a Quantity Band.
        /// </summary>
        /// <param name="quantity">The quantity.</param>
        void SetBand(decimal? quantity);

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
        /// Event raised when an MarketOrder Booking Response has been received.
        /// </summary>
        event EventHandler<MarketOrderBookingResponseEventArgs> MarketOrderBookingResponseReceived;

        #endregion MarketOrder

        #region Trade

        /// <summary>
        /// Event raised when a Trade Booking Response has been received.
        /// </summary>
        event EventHandler<TradeBookingResponseEventArgs> TradeBookingResponseReceived;

        #endregion Trade

        #region Order

        /// <summary>
        /// Event raised when an Order Booking Response has been received.
        /// </summary>
        event EventHandler<OrderBookingResponseEventArgs> OrderBookingResponseReceived;

        /// <summary>
        /// Event raised when an Order Editing Response has been received.
        /// </summary>
        event EventHandler<OrderEditingResponseEventArgs> OrderEditingResponseReceived;

        /// <summary>
        /// Event raised when an Order Cancel Response has been received.
        /// </summary>
        event EventHandler<OrderCancellingResponseEventArgs> OrderCancellingResponseReceived;

        #endregion Order

        /// <summary>
        /// The Market disposing Event.
        /// </summary>
        event EventHandler<MarketDisposingEventArgs> MarketDisposing;

        #endregion Events
    }
}
