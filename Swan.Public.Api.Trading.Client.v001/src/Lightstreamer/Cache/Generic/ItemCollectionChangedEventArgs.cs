/*
 * Event data for a change in an item collection: the item, the item it replaced, and the kind of
 * change. All three are set once in the constructor and cannot be changed afterwards.
 */
using System;

namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic
{
  internal class ItemCollectionChangedEventArgs<T>
    : EventArgs
  {
    public T Item { get; private set; }

    /// <summary>
    /// Callers in this document pass null here for Add changes.
    /// </summary>
    public T PreviousItem { get; private set; }

    public ItemCollectionAction Action { get; private set; }

    public ItemCollectionChangedEventArgs( T item, T previousItem, ItemCollectionAction action )
    {
      Item = item;
      PreviousItem = previousItem;
      Action = action;
    }
  }
}
