/*
 * View model that provides a title for display.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base
{
    public interface IDisplayableViewModel
    {
        string Title { get; }
    }
}
