using System;

namespace Swan.Public.Api.Trading.Client.v001
{
    /// <summary>
    /// EventArgs for the TradingApiClient.ConnectionStateChanged event.
    /// </summary>
    public class ConnectionStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the new connection state.
        /// </summary>
        /// <value>The connection state.</value>
        public ConnectionState ConnectionState { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="connectionState">State of the connection.</param>
        internal ConnectionStateChangedEventArgs(ConnectionState connectionState)
        {
            // Set only here, so the state cannot change after the event is raised.
            ConnectionState = connectionState;
        }
    }
}
