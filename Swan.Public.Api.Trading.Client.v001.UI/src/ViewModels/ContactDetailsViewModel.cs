/*
 * Adds no members of its own: a ClientServiceViewModel built from the given view-model service,
 * with all behavior inherited.
 */
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels
{
    public class ContactDetailsViewModel : ClientServiceViewModel
    {
        public ContactDetailsViewModel(IViewModelService viewModelService)
            : base(viewModelService)
        {
        }
    }
}
