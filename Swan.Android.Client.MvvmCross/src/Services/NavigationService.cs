/*
 * Adapts NavigationServiceBase to Android so that a single object can serve both the local and the
 * shared INavigationService interfaces.
 */
using Android.App;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Android.Client.MvvmCross.Services
{
    public class NavigationService : NavigationServiceBase, INavigationService, Swan.Public.Api.Trading.Client.v001.UI.Services.INavigationService
    {
        public void SetActivity(Activity activity)
        {
        }
    }
}
