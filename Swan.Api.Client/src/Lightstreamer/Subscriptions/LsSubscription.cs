using System;
using System.Linq;
using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Instrumentation;
using Swan.Api.Client.Lightstreamer.Client;
using Swan.Api.Client.Lightstreamer.Deserializers;

namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    /// <summary>
    /// Base for one subscription to a group of items. It deserializes each update into T and raises
    /// ItemUpdated; subclasses may override DoSubscribe and DoUnsubscribe.
    /// </summary>
    internal abstract class LsSubscription<T> : ILsSubscription<T>
    {
        protected readonly ISwanClientContext SwanClientContext;
        protected readonly ILsClientConnection clientConnection;
        protected readonly ILsHandyTableListenerFactory lsHandyTableListenerFactory;
        protected readonly SimpleTableInfo TableInfo;
        private readonly IDeserializer<T> _deserializer;
        protected ILsHandyTableListener ItemsSubscriptionTableListener;
        private SubscribedTableKey _itemsSubscribedTableKey;

        protected LsSubscription(ISwanClientContext swanClientContext, ILsClientConnection clientConnection, ILsHandyTableListenerFactory lsHandyTableListenerFactory, SimpleTableInfo tableInfo, IDeserializer<T> deserializer)
        {
            SwanClientContext = swanClientContext;
            this.clientConnection = clientConnection;
            this.lsHandyTableListenerFactory = lsHandyTableListenerFactory;
            TableInfo = tableInfo;
            _deserializer = deserializer;
            SwanClientContext.Log(LoggingLevel.Information, "Subscription Constructed for Group {0}", TableInfo.Group);            
        }

        public event EventHandler<StructureUpdatedEventArgs> StructureUpdated;

        protected void OnStructureUpdated(StructureUpdatedEventArgs eventArgs)
        {
            // Handlers run through the context's Marshal rather than directly on the thread that
            // raised the update. The event is read inside the lambda, so a handler removed before
            // the marshalled call runs is not invoked.
            SwanClientContext.Marshal(_ =>
            {
                StructureUpdated?.Invoke(this, eventArgs);
            });
        }

        // This event gets raised when ANY of the items in the subscription gets updated
        public event EventHandler<LightstreamerMessageEventArgs<T>> ItemUpdated;

        private void OnItemUpdated(LightstreamerMessageEventArgs<T> eventArgs)
        {
            SwanClientContext.Marshal(_ =>
            {
                ItemUpdated?.Invoke(this, eventArgs);
            });
        }

        public virtual void Subscribe()
        {
            SwanClientContext.Log(LoggingLevel.Information, "Trying to Subscribe to Items in Group {0}", TableInfo.Group);

            DoSubscribe();
            
            SwanClientContext.Log(LoggingLevel.Information, "Subscribed to Items in Group {0}", TableInfo.Group);
        }

        public virtual void Unsubscribe()
        {
            SwanClientContext.Log(LoggingLevel.Information, "Try to Unsubscribe from Items in Group {0}", TableInfo.Group);
            
            DoUnsubscribe();

            SwanClientContext.Log(LoggingLevel.Information, "Unsubscribed from Items in Group {0}", TableInfo.Group);
        }

        /// <summary>
        /// Can be called again; it swaps in a fresh listener from the factory.
        /// </summary>
        protected virtual void DoSubscribe()
        {
            // Detach from the previous listener before replacing it, so a repeated Subscribe never
            // leaves an old listener still raising ItemUpdated through this instance.
            if(ItemsSubscriptionTableListener != null)
            {
                ItemsSubscriptionTableListener.UpdateRecieved -= ItemsSubscriptionTableListenerOnUpdateRecieved;
            }

            ItemsSubscriptionTableListener = lsHandyTableListenerFactory.Get();
            ItemsSubscriptionTableListener.UpdateRecieved += ItemsSubscriptionTableListenerOnUpdateRecieved;
            // Each call overwrites the stored key, and DoUnsubscribe passes only the latest key
            // back to the connection.
            _itemsSubscribedTableKey = clientConnection.Subscribe(TableInfo, ItemsSubscriptionTableListener, true);            
        }

        protected virtual void DoUnsubscribe()
        {
            clientConnection.Unsubscribe(_itemsSubscribedTableKey);
        }

        // ReSharper disable once InconsistentNaming
        protected void ItemsSubscriptionTableListenerOnUpdateRecieved(object sender, UpdateInfoEventArgs updateInfoEventArgs)
        {
            // Read before the try block so the catch can include the raw update in its log
            // message.
            var updateInfo = updateInfoEventArgs.UpdateInfo;

            try
            {  
                SwanClientContext.Log(LoggingLevel.Debug, "Update Received. Attempting Deserialization. Item Position: {0}, Item Name: {1}, Update Info: {2}", updateInfoEventArgs.ItemPosition, updateInfoEventArgs.ItemName, updateInfoEventArgs.UpdateInfo);
                
                var lightstreamerMessage = _deserializer.GetData(updateInfo); // May throw serialization exception
                var lightstreamerMessageEventArgs = new LightstreamerMessageEventArgs<T>(lightstreamerMessage);

                SwanClientContext.Log(LoggingLevel.Debug, "Deserialization successful. Raising Event Key: {0}, Command: {1}, SequenceEra: {2}, SequenceNumber: {3}, Update Type: {4}, Item: {5}", lightstreamerMessageEventArgs.Message.Key, lightstreamerMessageEventArgs.Message.Command, lightstreamerMessageEventArgs.Message.SequenceEra, lightstreamerMessageEventArgs.Message.SequenceNumber, lightstreamerMessageEventArgs.Message.UpdateType, lightstreamerMessageEventArgs.Message.Item);

                OnItemUpdated(lightstreamerMessageEventArgs);
            }
            catch (Exception ex)
            {
                // A failed conversion raises no ItemUpdated; the exception is logged and rethrown
                // to whatever raised UpdateRecieved.
                SwanClientContext.Log(LoggingLevel.Error, $"Deserialisation of {updateInfo} failed.", ex);
                throw;
            }
        }

        ~LsSubscription()
        {
        }
    }
}
