/*
 * Portrait activity for the order cancelling response layout; NoHistory keeps it off the back
 * stack, so leaving it finishes it.
 */
using Android.App;
using Android.Content.PM;
using Swan.Android.Client.MvvmCross.Views;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
	public class OrderCancellingResponseView : ViewBase
	{
		public OrderCancellingResponseView()
			: base(Resource.Layout.OrderCancellingResponseView, false)
		{ }
	}
}
