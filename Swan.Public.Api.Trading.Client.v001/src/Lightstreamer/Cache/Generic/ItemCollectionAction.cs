/*
 * Kinds of change to cached items; None comes first, so it is the default.
 */
namespace Swan.Public.Api.Trading.Client.v001.Lightstreamer.Cache.Generic
{
    internal enum ItemCollectionAction
    {
        None,
        Add, 
        Update, 
        Remove
    }
}
