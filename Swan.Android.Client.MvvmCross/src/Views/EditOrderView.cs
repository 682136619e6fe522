/*
 * A themed Android activity for editing an order; it supplies only its layout to
 * OrderBookingRequestViewBase.
 */
using Android.App;
using Android.Content.PM;
using Swan.Android.Client.MvvmCross.Views;

namespace Swan.Android.Client.MvvmCross.Views
{
	/// <summary>
	/// The Activity attribute applies the app theme and locks the screen to portrait.
	/// </summary>
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class EditOrderView : OrderBookingRequestViewBase
	{
		/// <summary>
		/// Uses the expiry picker from OrderBookingRequestViewBase.
		/// </summary>
		public EditOrderView()
			: base(Resource.Layout.EditOrderView)
		{ }
	}
}
