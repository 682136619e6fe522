/*
 * Portrait activity that shows the AccountView layout through ViewBase and keeps the options menu.
 */
using Android.App;

namespace Swan.Android.Client.MvvmCross.Views
{
    [Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class AccountView : ViewBase
    {
        public AccountView() : base(Resource.Layout.AccountView)
        {
        }
    }
}
