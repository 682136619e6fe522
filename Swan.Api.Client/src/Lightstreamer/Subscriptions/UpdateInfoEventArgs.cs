/*
 * Read-only carrier for one Lightstreamer update: the item position, item name and update info
 * that the listener receives, handed on unchanged to UpdateRecieved handlers.
 */
using System;
using Lightstreamer.DotNet.Client;

namespace Swan.Api.Client.Lightstreamer.Subscriptions
{
    internal class UpdateInfoEventArgs : EventArgs
    {
        public int ItemPosition { get; private set; }

        public string ItemName { get; private set; }

        public IUpdateInfo UpdateInfo { get; private set; }

        public UpdateInfoEventArgs(int itemPosition, string itemName, IUpdateInfo updateInfo)
        {
            ItemPosition = itemPosition;
            ItemName = itemName;

            UpdateInfo = updateInfo;
        }
    }
}
