/*
 * Carries the group type and numeric group id parsed from a structure update, raised after the
 * merge group is resubscribed.
 */
using System;

namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    internal class StructureUpdatedEventArgs : EventArgs
    {
        public Enum GroupType { get; private set; }

        public long GroupId { get; private set; }

        public StructureUpdatedEventArgs(Enum groupType, long groupId)
        {
            GroupType = groupType;

            GroupId = groupId;
        }
    }
}
