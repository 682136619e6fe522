using Lightstreamer.DotNet.Client;
using System;

namespace Swan.Api.Client.Lightstreamer.Client
{
    /// <summary>
    /// Interface for defining a Lightstreamer connection
    /// </summary>
    internal interface ILsClientConnection
    {
        /// <summary>
        /// Connect to a Lightstreamer
        /// </summary>
        void Connect();

        /// <summary>
        /// Raised when a lightstreamer connection has been disconnected
        /// </summary>
        event EventHandler<LsClientDisconnectedEventArgs> Disconnected;

        /// <summary>
        /// Subscribe to a Lightstreamer table
        /// </summary>
        /// <param name="tableInfo">description of the lightstreamer table to subscribe to</param>
        /// <param name="tableListener">listen for responses from lightstreamer and perform callbacks</param>
        /// <param name="includeCommandStringsInUpdateInfo">whether or not update information about commands is included</param>
        /// <returns>Subscription key which can be used for unsubscribing</returns>
        SubscribedTableKey Subscribe(SimpleTableInfo tableInfo, IHandyTableListener tableListener, bool includeCommandStringsInUpdateInfo);
        
        /// <summary>
        /// Subscribe to a Lightstreamer items
        /// </summary>
        /// <param name="itemsInfo">description of the lightstreamer table to subscribe to</param>
        /// <param name="itemsListener">listen for responses from lightstreamer and perform callbacks</param>
        /// <returns>Subscription keys which can be used for unsubscribing</returns>
        SubscribedTableKey[] Subscribe(ExtendedTableInfo itemsInfo, IHandyTableListener itemsListener);
        
        /// <summary>
        /// Unsubscribe from a lightstreamer table
        /// </summary>
        /// <param name="key">subscribtion token</param>
        void Unsubscribe(SubscribedTableKey key);
        
        /// <summary>
        /// Unsubscribe from a list of lightstreamer tables
        /// </summary>
        /// <param name="keys">subscribtion tokens</param>
        void Unsubscribe(SubscribedTableKey[] keys);
    }
}
