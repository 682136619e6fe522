namespace Swan.Public.Api.Trading.Client.v001.Subscriptions.Order
{
    using System;

    using Orders;

    /// <summary>
    /// An Order Subscription.
    /// </summary>
    internal interface IOrderSubscription : ISubscription
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Order.
        /// </summary>
        /// <value>
        /// The Order.
        /// </value>
        IOrder Order { get; set; }

        #endregion Properties

        #region Events

        /// <summary>
        /// The Order Changed Event.
        /// </summary>
        event EventHandler<OrderChangedEventArgs> OrderChanged;

        /// <summary>
        /// The Order closed Event.
        /// </summary>
        event EventHandler<OrderClosedEventArgs> OrderClosed;

        #endregion Events
    }
}
