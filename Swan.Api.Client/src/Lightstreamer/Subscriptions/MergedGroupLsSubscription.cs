/*
 * Keeps a MERGE subscription to a group in step with a COMMAND subscription on that group's
 * structure item. Subscribe opens the structure subscription first and then the group through the
 * base class; Unsubscribe closes them in reverse order. Any update that reaches the structure
 * listener (its listener already filters out Remove commands) drops and reopens only the group
 * subscription. It then raises the structure-updated event with the group type and id parsed from
 * the item name.
 */
using System;
using Lightstreamer.DotNet.Client;
using Swan.Api.Client.Lightstreamer.Client;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer.KeyParsing;
using Swan.Api.Client.Instrumentation;

namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    internal class MergedGroupLsSubscription<TData> : LsSubscription<TData>, IMergeLsSubscription<TData>
    {
        private readonly ILightstreamerKeyParser _lightstreamerKeyParser;

        /// <summary>
        /// Built once in the constructor and reused on every SubscribeToStructure call, so the
        /// structure group name never changes for this instance.
        /// </summary>
        private readonly SimpleTableInfo _structureTableInfo;

        /// <summary>
        /// Replaced on each SubscribeToStructure call; the previous instance is kept only so that
        /// its handler can be detached.
        /// </summary>
        private ILsHandyTableListener _structureSubscriptionTableListener;

        /// <summary>
        /// Holds the key from the most recent structure subscription, which
        /// UnsubscribeFromStructure passes back to the connection.
        /// </summary>
        private SubscribedTableKey _structureSubscribedTableKey;

        public MergedGroupLsSubscription(ISwanClientContext swanClientContext, ILsClientConnection clientConnection, ILsHandyTableListenerFactory lsHandyTableListenerFactory, IDeserializer<TData> deserializer, string group, string dataAdapter, ILightstreamerKeyParser lightstreamerKeyParser, double maxItemUpdatesPerSecond)
            : base(swanClientContext, clientConnection, lsHandyTableListenerFactory, GetTableInfo(deserializer, group, dataAdapter, maxItemUpdatesPerSecond), deserializer)
        {
            _lightstreamerKeyParser = lightstreamerKeyParser;

            // The key parser derives the structure item's name from the group name. That name
            // becomes the single item of the COMMAND table.
            string structureGroupName = lightstreamerKeyParser.GenerateStructureGroupName(group);

            _structureTableInfo = GetStructureTableInfo(structureGroupName);
        }

        private static SimpleTableInfo GetTableInfo(IDeserializer<TData> deserializer, string group, string dataAdapter, double requestedMaxFrequency)
        {
            // The deserializer's Schema string is passed to the table as the field schema, so the
            // fields arrive in the order the deserializer expects.
            string fieldSchema = deserializer.Schema;

            var tableInfo = new SimpleTableInfo(group,
                                  "MERGE",
                                  fieldSchema,
                                  false)
            {
                DataAdapter = dataAdapter,
                RequestedMaxFrequency = requestedMaxFrequency
            };

            return tableInfo;
        }

        private static SimpleTableInfo GetStructureTableInfo(string structureGroup)
        {
            // Only the "key" field is requested, because the handler below reads just the item
            // name and never the field values.
            string[] fieldSchema = new[]
                {
                    "key"
                };

            return new ExtendedTableInfo(new string[] { structureGroup },
                                         "COMMAND",
                                         fieldSchema,
                                         false)

            {
                // The structure table is served by the "Structure" data adapter, not by the
                // adapter given for the merge group.
                DataAdapter = "Structure",
            };
        }

        /// <summary>
        /// Calls the base methods directly, so only the merge group is reopened. Calling this
        /// class's overrides would also tear down and reopen the structure subscription that
        /// delivered the update.
        /// </summary>
        private void ResubscribeMergeGroup()
        {
            base.Unsubscribe();
            base.Subscribe();
        }

        public override void Subscribe()
        {
            // The structure subscription is opened before the group, so a structure change that
            // happens during setup still leads to a resubscribe.
            SubscribeToStructure();
            base.Subscribe();
        }

        public override void Unsubscribe()
        {
            // The group is closed before the structure, so no structure update can reopen a group
            // that is being shut down.
            base.Unsubscribe();

            UnsubscribeFromStructure();
        }

        private void SubscribeToStructure()
        {
            SwanClientContext.Log(LoggingLevel.Information,
                    "Trying to Subscribe to Structure for Group {0}", _structureTableInfo.Group);

            if (_structureSubscriptionTableListener != null)
            {
                // The handler is detached from the old listener so that a late callback on it
                // cannot trigger a second resubscribe.
                _structureSubscriptionTableListener.UpdateRecieved -= StructureSubscriptionTableListenerOnUpdateRecieved;
            }

            _structureSubscriptionTableListener = lsHandyTableListenerFactory.Get();

            _structureSubscriptionTableListener.UpdateRecieved += StructureSubscriptionTableListenerOnUpdateRecieved;

            _structureSubscribedTableKey = clientConnection.Subscribe(_structureTableInfo, _structureSubscriptionTableListener, false);
 
            SwanClientContext.Log(LoggingLevel.Information,
                    "Subscribed to Structure for Group {0}", _structureTableInfo.Group);
        }

        private void UnsubscribeFromStructure()
        {
            SwanClientContext.Log(LoggingLevel.Information,
                    "Trying to Unsubscribe from Structure for Group {0}", _structureTableInfo.Group);

            clientConnection.Unsubscribe(_structureSubscribedTableKey);
 
            SwanClientContext.Log(LoggingLevel.Information,
                    "Unsubscribed from Structure for Group {0}", _structureTableInfo.Group);
        }


        private void StructureSubscriptionTableListenerOnUpdateRecieved(object sender, UpdateInfoEventArgs updateInfoEventArgs)
        {
            string structureGroupName = updateInfoEventArgs.ItemName;
            // The first three characters of the structure item name are dropped to get the group
            // name. The parser then reads the type and id from that name.
            string group = structureGroupName.Substring(3);

            Enum groupType = _lightstreamerKeyParser.GetGroupType(group);
            long groupId = _lightstreamerKeyParser.GetGroupId(group);

            SwanClientContext.Log(LoggingLevel.Information, "Structure Update Received for Structure Group: {0}, Group: {1}, Group Type: {2}, Group Id: {3}",
                structureGroupName, group, groupType, groupId);

            // The group is reopened before the event is raised, so handlers of StructureUpdated
            // see the new subscription already in place.
            ResubscribeMergeGroup();

            var e = new StructureUpdatedEventArgs(groupType, groupId);
            OnStructureUpdated(e);
        }
    }
}
