using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Lightstreamer.Client;
using Swan.Api.Client.Lightstreamer.Deserializers;

namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    /// <summary>
    /// Subscribes to a fixed list of items in MERGE mode; the table keys returned are kept so the
    /// same items can be unsubscribed later.
    /// </summary>
    internal class MergedItemsLsSubscription<TData> : LsSubscription<TData>
    {
        private SubscribedTableKey[] _itemsSubscribedTableKeys;

        public MergedItemsLsSubscription(ISwanClientContext swanClientContext, ILsClientConnection clientConnection, ILsHandyTableListenerFactory lsHandyTableListenerFactory, IDeserializer<TData> deserializer, string[] items, string dataAdapter, double maxItemUpdatesPerSecond)
            : base(swanClientContext, clientConnection, lsHandyTableListenerFactory, GetTableInfo(deserializer, items, dataAdapter, maxItemUpdatesPerSecond), deserializer)
        {
        }

        private static ExtendedTableInfo GetTableInfo(IDeserializer<TData> deserializer, string[] items, string dataAdapter, double requestedMaxFrequency)
        {
            // Because we have our own understanding of how the field order does not change, but the Lightstreamer library does
            // we always have to request the fields in the defined order
            string[] fieldSchema = deserializer.FieldNames;

            var tableInfo = new ExtendedTableInfo(items,
                                  "MERGE",
                                  fieldSchema,
                                  false)
            {
                DataAdapter = dataAdapter,
                RequestedMaxFrequency = requestedMaxFrequency
            };
            return tableInfo;
        }

        protected override void DoSubscribe()
        {
            // The base DoSubscribe is not called, so the listener is made here.
            if (ItemsSubscriptionTableListener == null)
            {
                ItemsSubscriptionTableListener = lsHandyTableListenerFactory.Get();
                ItemsSubscriptionTableListener.UpdateRecieved += ItemsSubscriptionTableListenerOnUpdateRecieved;
            }

            // The cast holds because GetTableInfo always builds an ExtendedTableInfo for this
            // class.
            _itemsSubscribedTableKeys = clientConnection.Subscribe((ExtendedTableInfo)TableInfo, ItemsSubscriptionTableListener);
        }

        protected override void DoUnsubscribe()
        {
            clientConnection.Unsubscribe(_itemsSubscribedTableKeys);
        }
    }
}
