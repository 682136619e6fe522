/*
 * Portrait-locked activity that shows the LinkedOrderBookingRequestView layout and passes true to
 * TradingViewBase, so its options menu is the trading menu.
 */
using Android.App;
using Android.Content.PM;
using Swan.Android.Client.MvvmCross.Views;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class LinkedOrderBookingRequestView : TradingViewBase
	{
		public LinkedOrderBookingRequestView()
			: base(Resource.Layout.LinkedOrderBookingRequestView, true)
		{ }
	}
}
