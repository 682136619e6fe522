/*
 * Portrait activity that shows the AccountHistoryView layout through ViewBase and keeps the
 * options menu.
 */
using Android.App;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;

namespace Swan.Android.Client.MvvmCross.Views
{
    [Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class AccountHistoryView : ViewBase
    {
        public AccountHistoryView() : base(Resource.Layout.AccountHistoryView)
        {
        }
    }
}
