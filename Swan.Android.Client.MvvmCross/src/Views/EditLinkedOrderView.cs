/*
 * Portrait-locked activity that shows the EditLinkedOrderView layout and passes true to
 * TradingViewBase, which turns on the trading options menu.
 */
using Android.App;
using Android.Content.PM;
using Swan.Android.Client.MvvmCross.Views;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class EditLinkedOrderView : TradingViewBase
	{
		public EditLinkedOrderView()
			: base(Resource.Layout.EditLinkedOrderView, true)
		{ }
	}
}
