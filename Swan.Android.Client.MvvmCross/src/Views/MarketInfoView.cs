/*
 * Portrait activity for the market info layout; NoHistory keeps it off the back stack, so leaving
 * it finishes it and back never returns to it.
 */
using Android.App;
using Android.Content.PM;
using Swan.Android.Client.MvvmCross.Views;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
	public class MarketInfoView : ViewBase
	{
		public MarketInfoView()
			: base(Resource.Layout.MarketInfoView, false)
		{ }
	}
}
