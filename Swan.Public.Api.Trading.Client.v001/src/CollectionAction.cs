/*
 * Marks whether an item was added to or removed from a collection.
 */
namespace Swan.Public.Api.Trading.Client.v001
{
    public enum CollectionAction
    {
        Add, 
        Remove
    }
}
