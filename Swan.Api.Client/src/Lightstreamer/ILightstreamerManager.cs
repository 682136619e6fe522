using System;
using Swan.Api.Client.Lightstreamer.Client;
using Swan.Api.Client.Lightstreamer.Deserializers;
using Swan.Api.Client.Lightstreamer.Subscriptions;
using Swan.Api.Model;

namespace Swan.Api.Client.Lightstreamer
{
    /// <summary>
    /// Manager for processing subscriptions and delegating them to the underlying subscription mechanisms
    /// For any sort of filtering in an application, this is likely to be the interface that you want to spend
    /// most of your time interacting with
    /// </summary>
    internal interface ILightstreamerManager
    {
        /// <summary>
        /// Connect ot the lightstreamer interface (this interface will indefinitely attempt to keep reconnected)
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="accountOperatorId"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        void Connect(LightstreamerConfigurationDto configuration, int accountOperatorId, string username,
            string password);
        
        /// <summary>
        /// Event indicating that a reconnection has occurred
        /// </summary>
        event EventHandler Reconnected;
        
        /// <summary>
        /// Event indication a disconnect has occured
        /// </summary>
        event EventHandler<LsClientDisconnectedEventArgs> Disconnected;
        
        /// <summary>
        /// Merged item subscriptions.  Merges items belonging to the given item group and for the given data adapter.
        /// Note, merge subscriptions are merged at the group level, eg subscribing to a select,level or game subscription
        /// </summary>
        /// <typeparam name="T">Type of template to use for deserializing each item of lightstreamer data
        /// The type information is used in the underlying deserializer</typeparam>
        /// <param name="itemGroupType">Group we are merging the items over</param>
        /// <param name="itemIds">item ids we want to subscribe to </param>
        /// <param name="dataAdapter">name of the lightstreamer data adapter (table) to use</param>
        /// <param name="deserializer">deserializer to use to decode the lightstreamer table</param>
        /// <param name="maxItemUpdatesPerSecond">client side restriction to limit requests for updates</param>
        /// <returns>An ILsSubscription of the given type - makes use of covariance</returns>
        ILsSubscription<T> GetMergedItemsSubscription<T>(Enum itemGroupType, long[] itemIds, string dataAdapter,
            IDeserializer<T> deserializer, double maxItemUpdatesPerSecond);
        
        /// <summary>
        /// Distinct item subscriptions.  Distincts items belonging to the given item group and for the given data adapter
        /// Note, distinct subscriptions are distincted at the group level, eg subscribing to a select,level or game subscription
        /// </summary>
        /// <typeparam name="T">Type of template to use for deserializing each item of lightstreamer data
        /// The type information is used in the underlying deserializer</typeparam>
        /// <param name="groupType">Group we are merging the items over</param>
        /// <param name="groupId">Group Id that we are subscribing to</param>
        /// <param name="dataAdapter">name of the lightstreamer data adapter (table) to use</param>
        /// <param name="deserializer">deserializer to use to decode the lightstreamer table</param>
        /// <param name="maxItemUpdatesPerSecond">client side restriction to limit requests for updates</param>
        /// <returns>An ILsSubscription of the given type - makes use of covariance</returns>
        ILsSubscription<T> GetMergedGroupSubscription<T>(Enum groupType, long groupId, string dataAdapter,
            IDeserializer<T> deserializer, double maxItemUpdatesPerSecond);

        /// <summary>
        /// Command subscriptions.  Distincts items belonging to the given item group and for the given data adapter
        /// Note, command subscriptions are distincted at the group level, eg subscribing to a tradeClosed or transaction subscription
        /// </summary>
        /// <typeparam name="T">Type of template to use for deserializing each item of lightstreamer data
        /// The type information is used in the underlying deserializer</typeparam>
        /// <param name="groupType">Group we are merging the items over</param>
        /// <param name="groupId">Group Id that we are subscribing to</param>
        /// <param name="dataAdapter">name of the lightstreamer data adapter (table) to use</param>
        /// <param name="deserializer">deserializer to use to decode the lightstreamer table</param>
        /// <param name="maxItemUpdatesPerSecond">client side restriction to limit requests for updates</param>
        /// <returns>An ILsSubscription of the given type - makes use of covariance</returns>
        ILsSubscription<T> GetCommandSubscription<T>(Enum groupType, long groupId, string dataAdapter,
            IDeserializer<T> deserializer, double maxItemUpdatesPerSecond);
        
        /// <summary>
        /// Return a merged item subscription.  This unsubscribes the item from any lightstreamer subscriptions, destroying all underlying
        /// subscriptions and cleaning up all resources.  This subscription is no longer usable once returned - its main purpose is to allow merged subscriptions
        /// to be efficiently cleaned up when no longer required
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lsSubscription">the subscription we are returning to the manager</param>
        /// <param name="itemGroupType">group type the subscription was merged over</param>
        void ReturnMergedItemsSubscription<T>(ILsSubscription<T> lsSubscription, Enum itemGroupType);

        /// <summary>
        /// Return a merged group. Once the last caller holding it returns it, this unsubscribes the group from any lightstreamer subscriptions, destroying all underlying
        /// subscriptions and cleaning up all resources.  This subscription is no longer usable once returned - its main purpose is to allow distinct subscriptions
        /// to be efficiently cleaned up when no longer required
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lsSubscription">the subscription we are returning to the manager</param>
        /// <param name="groupType">type of group the subscription was merged over</param>
        /// <param name="groupId">id of the subscription that the subscription was merged over</param>
        void ReturnMergedGroupSubscription<T>(ILsSubscription<T> lsSubscription, Enum groupType, long groupId);

        /// <summary>
        /// Return a command subscription; once the last caller holding it returns it, this destroys all underlying subscriptions and cleans up all resources
        ///  subscription is no longer usable once returned - its main purpose is to allow command subscriptions
        /// to be efficiently cleaned up when no longer required
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lsSubscription">the subscription we are returning to the manager</param>
        /// <param name="groupType">type of group the subscription was merged over</param>
        /// <param name="groupId">id of the group that the subscription was targetting</param>
        void ReturnCommandSubscription<T>(ILsSubscription<T> lsSubscription, Enum groupType, long groupId);
    }
}
