/*
 * View model that is refreshed in place from a value; it is contravariant in TValue.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public interface IUpdatableViewModel<in TValue>
    {
        void Update(TValue value);
    }
}
