/*
 * Maps an item-collection update kind onto the public CollectionAction enum, accepting only Add
 * and Remove.
 */
using System;
using Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic;

namespace Swan.Public.Api.Trading.Client.v001.Extensions
{
    internal static class UpdateTypeExtensions
    {
        internal static CollectionAction ToCollectionAction(this ItemCollectionAction updateType)
        {
            switch (updateType)
            {
                case ItemCollectionAction.Add:
                    return CollectionAction.Add;
                case ItemCollectionAction.Remove:
                    return CollectionAction.Remove;
                // Every other value throws ArgumentException with the value in its message, so
                // callers must filter out other kinds before mapping.
                default:
                    var error = string.Format("ItemCollectionAction {0} cannot be mapped to a CollectionAction", updateType);
                    throw new ArgumentException(error);
            }
        }
    }
}
