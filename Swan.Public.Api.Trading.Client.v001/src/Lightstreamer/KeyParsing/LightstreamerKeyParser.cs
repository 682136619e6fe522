namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.KeyParsing
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    using Swan.Api.Client.Lightstreamer.KeyParsing;
    using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Subscriptions;

    /// <summary>
    /// An Api specific Implementation of <see cref="ILightstreamerKeyParser"/>.
    /// </summary>
    internal class LightstreamerKeyParser : ILightstreamerKeyParser
    {
        // The constants are taken from the .json file.
        // Should be taken directly from SLID, but SLID has erroneous group name prefixes and regex patterns.
        #region Name prefixes

        // Name stub
        private const string PublicApiV1NameStub = "PAPI.V1";

        // Group name prefixes
        private const string PublicApiV1PositionGroupNamePrefix = "PAPI.V1.P";
        /// <summary>
        /// Group name prefixes must be unique across this block, because they are reversed into a
        /// prefix-to-type map.
        /// </summary>
        private const string PublicApiV1PositionsGroupNamePrefix = "PAPI.V1.Ps";
        private const string PublicApiV1ExchangeSubscriptionsGroupNamePrefix = "PAPI.V1.ESs";
        private const string PublicApiV1AccountGroupNamePrefix = "PAPI.V1.A";
        private const string PublicApiV1AccountResourcesGroupNamePrefix = "PAPI.V1.ARs";
        private const string PublicApiV1OrderCancellingResponsesGroupNamePrefix = "PAPI.V1.OCRs";
        private const string PublicApiV1OrderEditingResponsesGroupNamePrefix = "PAPI.V1.OERs";
        private const string PublicApiV1TradeBookingResponsesGroupNamePrefix = "PAPI.V1.TBRs";
        private const string PublicApiV1TradeGroupNamePrefix = "PAPI.V1.T";
        private const string PublicApiV1TradesGroupNamePrefix = "PAPI.V1.Ts";
        private const string PublicApiV1MarketOrderBookingResponsesGroupNamePrefix = "PAPI.V1.MOBRs";
        private const string PublicApiV1OrderBookingResponsesGroupNamePrefix = "PAPI.V1.OBRs";
        private const string PublicApiV1OrderGroupNamePrefix = "PAPI.V1.O";
        private const string PublicApiV1OrdersGroupNamePrefix = "PAPI.V1.Os";
        private const string PublicApiV1OrdersByTradeGroupNamePrefix = "PAPI.V1.OBT";
        private const string PublicApiV1MarketGroupNamePrefix = "PAPI.V1.M";
        private const string PublicApiV1MarketsGroupNamePrefix = "PAPI.V1.Ms";
        private const string PublicApiV1MarketListGroupNamePrefix = "PAPI.V1.ML";
        private const string PublicApiV1MarketListsGroupNamePrefix = "PAPI.V1.MLs";
        private const string PublicApiV1MarketSummaryGroupNamePrefix = "PAPI.V1.MS";
        private const string PublicApiV1MarketSummarysGroupNamePrefix = "PAPI.V1.MSs";
        private const string PublicApiV1TradingAccountGroupNamePrefix = "PAPI.V1.TA";
        private const string PublicApiV1TradingAccountsGroupNamePrefix = "PAPI.V1.TAs";

        // Item name prefixes
        private const string PublicApiV1PositionItemNamePrefix = "PAPI.V1.P";
        /// <summary>
        /// Item name prefixes can repeat across group types, because they are only used to build
        /// names, never to parse a type back.
        /// </summary>
        private const string PublicApiV1ExchangeSubscriptionItemNamePrefix = "PAPI.V1.ES";
        private const string PublicApiV1AccountItemNamePrefix = "PAPI.V1.A";
        private const string PublicApiV1AccountResourcesItemNamePrefix = "PAPI.V1.AR";
        private const string PublicApiV1OrderCancellingResponseItemNamePrefix = "PAPI.V1.OCR";
        private const string PublicApiV1OrderEditingResponseItemNamePrefix = "PAPI.V1.OER";
        private const string PublicApiV1TradeBookingResponseItemNamePrefix = "PAPI.V1.TBR";
        private const string PublicApiV1TradeItemNamePrefix = "PAPI.V1.T";
        private const string PublicApiV1MarketOrderBookingResponseItemNamePrefix = "PAPI.V1.MOBR";
        private const string PublicApiV1OrderBookingResponseItemNamePrefix = "PAPI.V1.OBR";
        private const string PublicApiV1OrderItemNamePrefix = "PAPI.V1.O";
        private const string PublicApiV1MarketItemNamePrefix = "PAPI.V1.M";
        private const string PublicApiV1MarketListItemNamePrefix = "PAPI.V1.ML";
        private const string PublicApiV1MarketSummaryItemNamePrefix = "PAPI.V1.MS";
        private const string PublicApiV1TradingAccountItemNamePrefix = "PAPI.V1.TA";
        #endregion Name prefixes

        #region Lightstreamer Subscriptions
        /// <summary>
        /// Holds the prefix for each group type.
        /// </summary>
        private readonly Dictionary<GroupType, string> _groupTypeGroupNamePrefix;

        /// <summary>
        /// Holds the group type for each name prefix.
        /// </summary>
        private readonly Dictionary<string, GroupType> _groupNamePrefixGroupType;

        /// <summary>
        /// Holds the prefix for each group type.
        /// </summary>
        private readonly Dictionary<GroupType, string> _groupTypeItemNamePrefix;
        #endregion Lightstreamer Subscriptions

        // The name stub, that is part of all
        internal const string PublicApiNameStub = "PAPI";

        // The name stub, that identifies a group name for a specific type.
        private const string PublicApiNameFormat = "{0}#{1}";
        /// <summary>
        /// Names built with this format start with "SRU" instead of "PAPI.", so the parsing methods
        /// here reject them with ArgumentOutOfRangeException.
        /// </summary>
        private const string StructureGroupNameFormat = "SRU{0}";

        // General group and item names that depend on the structure
        private static readonly Regex PublicApiNameRegex = new Regex(@"^(PAPI\..+)\#(\d+)$");

        #region Lightstreamer Subscriptions
        /// <summary>
        /// Fills both tables, one prefix per GroupType. Every type added to the group table also
        /// needs an item entry, or GenerateItemName throws for it.
        /// </summary>
        public void AddGroupTypeMappings(
            Dictionary<GroupType, string> groupTypeGroupNamePrefix, Dictionary<GroupType, string> groupTypeItemNamePrefix)
        {
            // The Dictionaries contain the mappings of the group type to their respective group names.
            // Each of them has to appear in the ItemGrouping.model.json
            // All are public, none are structures

            // Group names: the name must exactly match those listed there

            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1Position, PublicApiV1PositionGroupNamePrefix);
            // The plural prefix differs from the singular one only by its trailing "s". Reverse
            // lookup matches the whole captured prefix, not its start, so the two never collide.
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1Positions, PublicApiV1PositionsGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(
                GroupType.PublicApiV1ExchangeSubscriptions, PublicApiV1ExchangeSubscriptionsGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1Account, PublicApiV1AccountGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(
                GroupType.PublicApiV1AccountResources, PublicApiV1AccountResourcesGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(
                GroupType.PublicApiV1OrderCancellingResponses, PublicApiV1OrderCancellingResponsesGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(
                GroupType.PublicApiV1OrderEditingResponses, PublicApiV1OrderEditingResponsesGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(
                GroupType.PublicApiV1TradeBookingResponses, PublicApiV1TradeBookingResponsesGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1Trade, PublicApiV1TradeGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1Trades, PublicApiV1TradesGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(
                GroupType.PublicApiV1MarketOrderBookingResponses, PublicApiV1MarketOrderBookingResponsesGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(
                GroupType.PublicApiV1OrderBookingResponses, PublicApiV1OrderBookingResponsesGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1Order, PublicApiV1OrderGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1Orders, PublicApiV1OrdersGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1OrdersByTrade, PublicApiV1OrdersByTradeGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1Market, PublicApiV1MarketGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1Markets, PublicApiV1MarketsGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1MarketList, PublicApiV1MarketListGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1MarketLists, PublicApiV1MarketListsGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1MarketSummary, PublicApiV1MarketSummaryGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1MarketSummarys, PublicApiV1MarketSummarysGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(GroupType.PublicApiV1TradingAccount, PublicApiV1TradingAccountGroupNamePrefix);
            groupTypeGroupNamePrefix.Add(
                GroupType.PublicApiV1TradingAccounts, PublicApiV1TradingAccountsGroupNamePrefix);

            // Item names
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1Position, PublicApiV1PositionItemNamePrefix);
            // The plural group types reuse the singular item prefix. Items of a Positions group
            // are named like Position items.
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1Positions, PublicApiV1PositionItemNamePrefix);
            groupTypeItemNamePrefix.Add(
                GroupType.PublicApiV1ExchangeSubscriptions, PublicApiV1ExchangeSubscriptionItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1Account, PublicApiV1AccountItemNamePrefix);
            groupTypeItemNamePrefix.Add(
                GroupType.PublicApiV1AccountResources, PublicApiV1AccountResourcesItemNamePrefix);
            groupTypeItemNamePrefix.Add(
                GroupType.PublicApiV1OrderCancellingResponses, PublicApiV1OrderCancellingResponseItemNamePrefix);
            groupTypeItemNamePrefix.Add(
                GroupType.PublicApiV1OrderEditingResponses, PublicApiV1OrderEditingResponseItemNamePrefix);
            groupTypeItemNamePrefix.Add(
                GroupType.PublicApiV1TradeBookingResponses, PublicApiV1TradeBookingResponseItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1Trade, PublicApiV1TradeItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1Trades, PublicApiV1TradeItemNamePrefix);
            groupTypeItemNamePrefix.Add(
                GroupType.PublicApiV1MarketOrderBookingResponses, PublicApiV1MarketOrderBookingResponseItemNamePrefix);
            groupTypeItemNamePrefix.Add(
                GroupType.PublicApiV1OrderBookingResponses, PublicApiV1OrderBookingResponseItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1Order, PublicApiV1OrderItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1Orders, PublicApiV1OrderItemNamePrefix);
            // OrdersByTrade items share the Order item prefix, although their group prefix is
            // "PAPI.V1.OBT".
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1OrdersByTrade, PublicApiV1OrderItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1Market, PublicApiV1MarketItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1Markets, PublicApiV1MarketItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1MarketList, PublicApiV1MarketListItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1MarketLists, PublicApiV1MarketListItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1MarketSummary, PublicApiV1MarketSummaryItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1MarketSummarys, PublicApiV1MarketSummaryItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1TradingAccount, PublicApiV1TradingAccountItemNamePrefix);
            groupTypeItemNamePrefix.Add(GroupType.PublicApiV1TradingAccounts, PublicApiV1TradingAccountItemNamePrefix);
        }
        #endregion Lightstreamer Subscriptions

        /// <summary>
        /// Initializes a new instance of the <see cref="LightstreamerKeyParser"/> class.
        /// </summary>
        public LightstreamerKeyParser()
        {
            // To parse group type to string both dictionaries are needed.
            _groupTypeGroupNamePrefix = new Dictionary<GroupType, string>();
            _groupTypeItemNamePrefix = new Dictionary<GroupType, string>();

            // The mappings must be filled before the swap below, which reads the group table.
            // Dictionary.Add throws on a repeated key, so filling the same dictionaries twice
            // fails.
            AddGroupTypeMappings(_groupTypeGroupNamePrefix, _groupTypeItemNamePrefix);

            _groupNamePrefixGroupType = new Dictionary<string, GroupType>();

            // Only Group Names must be unique, they can then be deducted from the item names as well.
            _groupNamePrefixGroupType = SwapDictionary(_groupTypeGroupNamePrefix);
        }

        private Dictionary<TValue, TKey> SwapDictionary<TKey, TValue>(Dictionary<TKey, TValue> original)
        {
            Dictionary<TValue, TKey> output = new Dictionary<TValue, TKey>();

            foreach (KeyValuePair<TKey, TValue> kv in original)
            {
                // The indexer overwrites rather than throws, so a duplicated value would keep only
                // the last key in enumeration order. A repeated group prefix would silently send
                // that prefix to a single group type.
                output[kv.Value] = kv.Key;
            }

            return output;
        }

        /// <summary>
        /// Returns the GroupType whose group prefix exactly matches the part before the last '#'.
        /// It throws ArgumentOutOfRangeException when the name does not fit
        /// "PAPI.&lt;prefix&gt;#&lt;digits&gt;".
        /// </summary>
        public Enum GetGroupType(string groupName)
        {
            GroupType returnValue = default(GroupType);
            // The greedy ".+" takes everything up to the last '#'. For example, "PAPI.V1.MLs#17"
            // gives prefix "PAPI.V1.MLs" and id "17". A null name makes Regex.Match throw
            // ArgumentNullException.
            var match = PublicApiNameRegex.Match(groupName);

            if (match.Success)
            {
                // At index 1 of the matches expected to be the prefix, except for a structure. 
                string namePrefix = match.Groups[1].Value;

                // A well-formed name with an unknown prefix returns default(GroupType) instead of
                // throwing. Only a name that fails the pattern throws.
                if (_groupNamePrefixGroupType.ContainsKey(namePrefix))
                {
                    returnValue = _groupNamePrefixGroupType[namePrefix];
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("groupName", groupName);
            }

            return returnValue;
        }

        /// <summary>
        /// Builds "&lt;group prefix&gt;#&lt;id&gt;". For example, Positions with 42 gives
        /// "PAPI.V1.Ps#42".
        /// </summary>
        public string GenerateGroupName(Enum groupType, long groupId)
        {
            string groupName;

            #region General
            // The cast throws InvalidCastException when the Enum is not a GroupType.
            var id = (GroupType)groupType;
            bool publicGroup = IsPublicGroupType(id);
            #endregion General

            // Both checks are needed. IsPublicGroupType is virtual and a subclass may widen it,
            // but the prefix lookup below still needs the key to be present.
            if (publicGroup && _groupTypeGroupNamePrefix.ContainsKey(id))
            {
                var namePrefix = _groupTypeGroupNamePrefix[id];
                // A negative groupId formats as "PAPI.V1.P#-3". That does not match "\d+", so
                // GetGroupType and GetGroupId reject the name they were given. Only ids of zero or
                // more round-trip.
                groupName = string.Format(PublicApiNameFormat, namePrefix, groupId);
            }
            else
            {
                throw new ArgumentOutOfRangeException("groupType", groupType.ToString());
            }

            return groupName;
        }

        /// <summary>
        /// Returns the digits after the last '#' and does not check that the prefix is known.
        /// </summary>
        public long GetGroupId(string groupName)
        {
            long groupId;
            var match = PublicApiNameRegex.Match(groupName);

            if (match.Success)
            {
                // At index 2 of the matches the group id is expected, if it is a public group or a group that depends on the structure.
                string groupIdMatch = match.Groups[2].Value;

                // "\d+" has no length limit, so an id over long.MaxValue (more than 19 digits)
                // makes long.Parse throw OverflowException instead of ArgumentOutOfRangeException.
                groupId = long.Parse(groupIdMatch);
            }
            else
            {
                throw new ArgumentOutOfRangeException("groupName", groupName);
            }

            return groupId;
        }

        /// <summary>
        /// Builds "&lt;item prefix&gt;#&lt;id&gt;". For example, Positions with 42 gives
        /// "PAPI.V1.P#42", the same text as the Position group name for 42.
        /// </summary>
        public string GenerateItemName(Enum itemGroupType, long itemId)
        {
            string itemName;

            #region General
            var groupType = (GroupType)itemGroupType;
            bool publicGroup = IsPublicItemGroupType(groupType);
            #endregion General

            // A subclass may override IsPublicItemGroupType, but only types with an entry in the
            // item prefix table can produce a name.
            if (publicGroup && _groupTypeItemNamePrefix.ContainsKey(groupType))
            {
                var namePrefix = _groupTypeItemNamePrefix[groupType];
                // Negative ids produce item names that GetItemId cannot parse back, the same as
                // with group names.
                itemName = string.Format(PublicApiNameFormat, namePrefix, itemId);
            }
            else
            {
                throw new ArgumentOutOfRangeException("itemGroupType", itemGroupType.ToString());
            }

            return itemName;
        }

        /// <summary>
        /// Reads the digits after the last '#'. The prefix is only checked against the general
        /// pattern.
        /// </summary>
        public long GetItemId(string itemName)
        {
            long itemId;
            var match = PublicApiNameRegex.Match(itemName);

            if (match.Success)
            {
                // At index 2 of the matches the group id is expected, if it is a public group or a group that depends on the structure.
                string itemIdMatch = match.Groups[2].Value;

                // As in GetGroupId, an overlong run of digits throws OverflowException.
                itemId = long.Parse(itemIdMatch);
            }
            else
            {
                throw new ArgumentOutOfRangeException("itemName", itemName);
            }

            return itemId;
        }

        public string GenerateStructureGroupName(string groupName)
        {
            return string.Format(StructureGroupNameFormat, groupName);
        }

        /// <summary>
        /// Checks wether the given group type is a public group type.
        /// </summary>
        /// <param name="groupType">The group type.</param>
        /// <returns>A value indicating wether the group type is a public group type. I.e. has no dependency on the structure.</returns>
        protected virtual bool IsPublicGroupType(GroupType groupType)
        {
            // The base rule treats every type with a group prefix as public. Overrides decide
            // which other types count as public.
            return _groupTypeGroupNamePrefix.ContainsKey(groupType);
        }

        /// <summary>
        /// Checks wether the given item group type is a public item group type.
        /// </summary>
        /// <param name="itemGroupType">The item group type.</param>
        /// <returns>A value indicating wether the item group type is a public item group type. I.e. has no dependency on the structure.</returns>
        protected virtual bool IsPublicItemGroupType(GroupType itemGroupType)
        {
            // Item types count as public here only when they have an item prefix.
            return _groupTypeItemNamePrefix.ContainsKey(itemGroupType);
        }
    }
}
