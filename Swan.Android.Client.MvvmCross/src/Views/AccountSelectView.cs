/*
 * Portrait activity for the AccountSelectView layout; NoHistory keeps it off the back stack, and
 * ViewBase shows no options menu.
 */
using Android.App;
using Android.Content.PM;

namespace Swan.Android.Client.MvvmCross.Views
{
    [Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true)]
    public class AccountSelectView : ViewBase
    {
      public AccountSelectView() : base(Resource.Layout.AccountSelectView, true)
      {
      }
    }
}
