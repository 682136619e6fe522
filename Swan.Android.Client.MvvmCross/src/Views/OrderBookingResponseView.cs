/*
 * Portrait activity for the order booking response layout; NoHistory keeps it off the back stack,
 * so back never returns to it.
 */
using Android.App;
using Android.Content.PM;
using Swan.Android.Client.MvvmCross.Views;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
	public class OrderBookingResponseView : ViewBase
	{
		public OrderBookingResponseView()
			: base(Resource.Layout.OrderBookingResponseView, false)
		{ }
	}
}
