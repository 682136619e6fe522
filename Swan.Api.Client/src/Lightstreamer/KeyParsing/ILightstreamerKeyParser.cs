using System;
using Swan.Api.Client.Lightstreamer.Subscriptions;

namespace Swan.Api.Client.Lightstreamer.KeyParsing
{
    /// <summary>
    /// Interface for defining key parsing from client to server for lightstreamer subscriptions
    /// In order to enable splitting by groups and item groups
    /// We do a bit of text manipulation:
    ///
    /// 1. Top-Level
    /// 		- Client subscribes with a distinct group type (say GroupType.Level) and a distinct group id say 123
    /// 		  this gets transformed to 'level_123'
    ///
    /// 2. Item Subscription
    /// 		- Client subscribes with a merged group type (say GroupType.Level) and a merged set of ids
    /// 		  this gets transformed 'level_{123,254,u453}'
    ///
    /// The names are constructed so that the client side code can intelligently subscribe
    /// to merged items, single items and server side code can also intelligently break these down therefore
    /// reducing network traffic.
    ///
    /// Server side code handles intelligently unpacking this, e.g.
    /// groupA_{1,2,3} -> groupA_1 -> some evaluation rules
    ///					-> groupA_2 -> some evaluation rules
    ///					-> groupA_3 -> some evaluation rules
    ///
    /// Consequently passing requests for groupA_1 and a merged requests for groupA_{1,2,3}
    /// will only result in 3 evaluation rule processings.
    ///
    /// Subscribing from the client and passing {1,2,3} this resolves back to ['groupA_1','groupA_2','groupA_3']
    /// </summary>
    internal interface ILightstreamerKeyParser
    {
        /// <summary>
        /// Get the group type from a category name 
        /// </summary>
        /// <param name="groupName">Category of the subscription e.g. game_{123,456}</param>
        /// <returns>Group type enumeration class identifying the different group types supported</returns>
        Enum GetGroupType(string groupName);

        /// <summary>
        /// Generate a client subscription target name (can be used for both merged and distinct groups)
        /// </summary>
        /// <param name="groupType"><see>Enum</see> type of the group being targeted </param>
        /// <param name="groupId">Unique id of the group being targeted - the unique id is prefix with u to indicate 'unique'</param>
        /// <returns></returns>
        string GenerateGroupName(Enum groupType, long groupId);
        
        /// <summary>
        /// Retrieve Id from a group name
        /// </summary>
        /// <param name="groupName">name of the group you are targeting</param>
        /// <returns></returns>
        long GetGroupId(string groupName);
        
        /// <summary>
        /// Method to retrieve a 'split key' - a fancy construction so that merged subscriptions can be both passed to the server for efficiency
        /// and intelligently split into individual request for client subscriptions
        /// </summary>
        /// <param name="itemGroupType"><see>Enum</see> type of the group being targeted</param>
        /// <param name="itemId">Target id</param>
        /// <returns></returns>
        string GenerateItemName(Enum itemGroupType, long itemId);

        /// <summary>
        /// Method to retrieve a single subscription for a lightstreamer item id
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        long GetItemId(string itemName);

        /// <summary>
        /// Method to generate structure updates to deal with the subscription of groups 
        /// To cope with survives where client server lightstreamer subscriptions have been lost, e.g. during a restart
        /// We do an initial task common.structure_{"list of all top level groups, i.e. @games"} to get 'newer' top level groups we don't know about
        /// @Games --> returns a game_u8367 ["13","15","17"]
        /// // Then we use the commom.structure_{"@game"} method to look at underlying category groups offered (e.g. common.structure_@game) which
        /// returns category and instance lists
        /// @game --> returns a game_u8367 ["13","15","17"]
        /// // Now for each of the instances we subscribe using game_{13,15,17} to recover these subscriptions
        /// // New instances are picked up with a top level common.structure_@games request
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        string GenerateStructureGroupName(string groupName);
    }
}
