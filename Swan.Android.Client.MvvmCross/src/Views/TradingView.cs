/*
 * Portrait trading screen that passes false to TradingViewBase, so its options menu comes from
 * ViewBase rather than the trading menu.
 */
using Android.App;
using Android.Content.PM;
using Swan.Android.Client.MvvmCross.Views;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class TradingView : TradingViewBase
	{
		public TradingView()
			: base(Resource.Layout.TradingView, false)
		{ }
	}
}
