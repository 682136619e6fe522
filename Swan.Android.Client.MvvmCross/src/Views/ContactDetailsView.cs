/*
 * Portrait activity for the ContactDetailsView layout, kept off the back stack by NoHistory, with
 * the options menu enabled.
 */
using Android.App;

namespace Swan.Android.Client.MvvmCross.Views
{
    [Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait, NoHistory=true)]
    public class ContactDetailsView : ViewBase
    {
        public ContactDetailsView() : base(Resource.Layout.ContactDetailsView)
        {
        }
    }
}
