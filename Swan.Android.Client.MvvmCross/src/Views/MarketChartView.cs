/*
 * Activity for the market chart layout that follows the device sensor for its orientation, unlike
 * the portrait-locked views, and passes false to ViewBase.
 */
using Android.App;
using Android.Content.PM;
using Swan.Android.Client.MvvmCross.Views;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Sensor)]
	public class MarketChartView : ViewBase
	{
		public MarketChartView()
			: base(Resource.Layout.MarketChartView, false)
		{ }
	}
}
