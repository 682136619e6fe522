/*
 * Extends the shared trading navigation contract with one Android-specific member that hands the
 * service an Activity instance.
 */
using Android.App;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using INavigationService = Swan.Public.Api.Trading.Client.v001.UI.Services.INavigationService;

namespace Swan.Android.Client.MvvmCross.Services
{
	public interface INavigationService : Public.Api.Trading.Client.v001.UI.Services.INavigationService
	{
		void SetActivity(Activity activity);
	}
}
