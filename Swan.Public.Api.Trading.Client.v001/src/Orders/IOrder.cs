namespace Swan.Public.Api.Trading.Client.v001.Orders
{
    using System;
    using System.ComponentModel;

    using Markets;
    using EditableModel.Booking;

    /// <summary>
    /// Interface for the Client Order.
    /// </summary>
    public interface IOrder : IEditableOrder, INotifyPropertyChanged, IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the Market.
        /// </summary>
        /// <value>
        /// The Market.
        /// </value>
        IMarket Market { get; }

        #endregion Properties

        #region Events

        /// <summary>
        /// The Order changed Event.
        /// </summary>
        event EventHandler<OrderChangedEventArgs> OrderChanged;

        /// <summary>
        /// The Order closed Event.
        /// </summary>
        event EventHandler<OrderClosedEventArgs> OrderClosed;

        /// <summary>
        /// The Order disposing Event.
        /// </summary>
        event EventHandler<OrderDisposingEventArgs> OrderDisposing;

        #endregion Events
    }
}
