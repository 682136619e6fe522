namespace Swan.Public.Api.Trading.Client.v001.Orders
{
    using System;
    using System.Collections.Generic;

    using Swan.Public.Api.Trading.Model.v001.Booking;

    /// <summary>
    /// Interface for the Client Orders collection.
    /// </summary>
    public interface IOrders : IEnumerable<OrderDto>, IDisposable
    {
        #region Methods

        /// <summary>
        /// Gets an Order.
        /// </summary>
        /// <param name="id">The Order Id.</param>
        /// <returns>The Order; an Order that is not found throws OrderNotFoundException.</returns>
        IOrder GetOrder(InstructionIdentifierDto id);

        #endregion Methods

        #region Events

        /// <summary>
        /// The Orders collection changed Event.
        /// </summary>
        event EventHandler<OrdersCollectionChangedEventArgs> OrdersCollectionChanged;

        /// <summary>
        /// The Order changed Event.
        /// </summary>
        event EventHandler<OrderChangedEventArgs> OrderChanged;

        /// <summary>
        /// The Orders disposing Event.
        /// </summary>
        event EventHandler<OrdersDisposingEventArgs> OrdersDisposing;

        #endregion Events
    }
}
