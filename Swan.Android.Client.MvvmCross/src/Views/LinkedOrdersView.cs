/*
 * A portrait activity on ViewBase that reuses the OrdersView layout, the same layout OrdersView
 * shows.
 */
using Android.App;
using Android.Content.PM;
using Swan.Android.Client.MvvmCross.Views;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class LinkedOrdersView : ViewBase
	{
		public LinkedOrdersView()
			: base(Resource.Layout.OrdersView, false)
		{ }
	}
}
