using Lightstreamer.DotNet.Client;

namespace Swan.Api.Client.Lightstreamer.Client
{
    /// <summary>
    /// Interface to Lightstreamer client
    /// </summary>
    internal interface ILsClient
    {
        /// <summary>
        /// Open a connection against the given connectionInfo with the given listener
        /// </summary>
        /// <param name="connectionInfo">Lightstreamer ConnectionInfo object</param>
        /// <param name="connectionListener">Lightstreamer ConnectionListener object</param>
        void OpenConnection(ConnectionInfo connectionInfo, IConnectionListener connectionListener);

        /// <summary>
        /// Close the connection to the underlying Lightstreamer server
        /// </summary>
        void CloseConnection();
        
        /// <summary>
        /// Subscribe to a given lightstreamer table definition
        /// </summary>
        /// <param name="tableInfo">LS <see>SimpleTableInfo</see> object</param>
        /// <param name="subscriber">LS <see>IHandyTableListener</see> object to listen for updates and events against</param>
        /// <param name="isCommand">Short hand property to say whether or not this subscription contains command messages</param>
        /// <returns>A LS <see>SubscribedTableKey</see></returns>
        SubscribedTableKey SubscribeTable(SimpleTableInfo tableInfo, IHandyTableListener subscriber, bool isCommand);

        /// <summary>
        /// Subscribe to a given lightstreamer table definition
        /// </summary>
        /// <param name="table">LS <see>ExtendedTableInfo</see> object</param>
        /// <param name="listener">LS <see>IHandyTableListener</see> to listen for updates and events against</param>
        /// <param name="isCommand">Short hand property to say whether or not this subscription contains command messages</param>
        /// <returns>A LS <see>SubscribedTableKey</see></returns>
        SubscribedTableKey SubscribeTable(ExtendedTableInfo table, IHandyTableListener listener, bool isCommand);

        /// <summary>
        /// Subscribe to a set of Lightstreamer items.  This is more general and allows for efficient distinct subscription of multiple ids
        /// </summary>
        /// <param name="items">LS <see>ExtendedTableInfo</see> object</param>
        /// <param name="listener">LS <see>IHandyTableListener</see> to listen for updates and events against</param>
        /// <returns></returns>
        SubscribedTableKey[] SubscribeItems(ExtendedTableInfo items, IHandyTableListener listener);

        /// <summary>
        /// Unsubscribe from a given subscriptions (ties back to the releases of resources and removal of any datafeeds)
        /// </summary>
        /// <param name="key">LS <see>SubscribedTableKey</see>s</param>
        void UnsubscribeTable(SubscribedTableKey key);

        /// <summary>
        /// Unsubscribe from a set of subscriptions (ties back to the releases of resources and removal of any datafeeds)
        /// </summary>
        /// <param name="keys">LS list of <see>SubscribedTableKey</see>s </param>
        void UnsubscribeTables(SubscribedTableKey[] keys);
    }
}
