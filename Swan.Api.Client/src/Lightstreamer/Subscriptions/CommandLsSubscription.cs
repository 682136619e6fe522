/*
 * Builds a Lightstreamer COMMAND-mode table for one group, taking its field list from the
 * deserializer, and passes it to the shared LsSubscription base.
 */
using Swan.Api.Client.Lightstreamer.Client;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Lightstreamer.DotNet.Client;

namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    internal class CommandLsSubscription<T> : LsSubscription<T>
    {
        public CommandLsSubscription(ISwanClientContext swanClientContext, ILsClientConnection clientConnection, ILsHandyTableListenerFactory lsHandyTableListenerFactory,
            IDeserializer<T> deserializer, string group, string dataAdapter, double maxItemUpdatesPerSecond)
            : base(swanClientContext, clientConnection, lsHandyTableListenerFactory, GetTableInfo(deserializer, group, dataAdapter, maxItemUpdatesPerSecond), deserializer)
        {
        }

        /// <summary>
        /// Static because it runs inside the base constructor call, before this instance exists.
        /// The false argument requests no snapshot, and the adapter and maximum frequency are set
        /// on the table info.
        /// </summary>
        private static SimpleTableInfo GetTableInfo(IDeserializer<T> deserializer, string group, string dataAdapter, double requestedMaxFrequency)
        {
            var fields = deserializer.Schema;
            var info = new SimpleTableInfo(group, "COMMAND", fields, false)
            {
                DataAdapter = dataAdapter,
                RequestedMaxFrequency = requestedMaxFrequency
            };

            return info;
        }
    }
}
