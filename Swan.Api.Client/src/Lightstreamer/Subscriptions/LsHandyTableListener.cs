/*
 * Turns Lightstreamer table callbacks into a .NET event. OnUpdate reads each update's command
 * type, logs it at debug level and raises UpdateRecieved for every command except Remove. The
 * other callbacks (snapshot end, lost updates, unsubscriptions) only write log entries through the
 * client context. Subscription classes get one listener per table from the factory and attach
 * their own handlers to UpdateRecieved.
 */
using System;
using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Instrumentation;

namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    internal class LsHandyTableListener : ILsHandyTableListener
    {
        private readonly ISwanClientContext _swanClientContext;

        public LsHandyTableListener(ISwanClientContext swanClientContext)
        {
            _swanClientContext = swanClientContext;
        }

        public event EventHandler<UpdateInfoEventArgs> UpdateRecieved;

        public void OnUpdate(int itemPos, string itemName, IUpdateInfo update)
        {
            // The command type is read first so that it appears in the debug entry and also
            // decides below whether handlers are called.
            CommandType commandType = Deserializer.GetCommandType(update);

            _swanClientContext.Log(LoggingLevel.Debug,
                "Update Received from Lightstreamer. Item Position: {0}, Item Name: {1}, Update Info: {2}, Command Type: {3}",
                itemPos, itemName, update, commandType);

            if (commandType != CommandType.Remove)
            {
                var e = new UpdateInfoEventArgs(itemPos, itemName, update);
                OnUpdateRecieved(e);
            }
            // For the Remove Command Type we do not need to do Anything with The Value
        }

        public void OnSnapshotEnd(int itemPos, string itemName)
        {
            _swanClientContext.Log(LoggingLevel.Debug, "No More Snapshot Events Will Come Through for Item Position: {0}, Item Name: {1}",
                itemPos, itemName);
        }

        public void OnRawUpdatesLost(int itemPos, string itemName, int lostUpdates)
        {
            // Only logged: no event is raised, so UpdateRecieved handlers are never told that
            // lostUpdates values are missing for this item.
            _swanClientContext.Log(LoggingLevel.Error, "One or More Updates Were Suppressed in the Server Because of Internal Memory Limitations. Item Position: {0}, Item Name: {1}, Lost Updates: {2}",
                itemPos, itemName, lostUpdates);
        }

        public void OnUnsubscr(int itemPos, string itemName)
        {
            _swanClientContext.Log(LoggingLevel.Information, "Unsubscribed from Updates for Item Position: {0}, Item Name: {1}",
                itemPos, itemName);
        }

        public void OnUnsubscrAll()
        {
            _swanClientContext.Log(LoggingLevel.Information,
                "Unsubscribed from all Updates for this Table");
        }

        private void OnUpdateRecieved(UpdateInfoEventArgs eventArgs)
        {
            // Handlers run synchronously on the thread that delivered the Lightstreamer callback.
            // With no handler attached, the update is dropped without any error.
            if (UpdateRecieved != null)
            {
                UpdateRecieved(this, eventArgs);
            }
        }
    }
}
