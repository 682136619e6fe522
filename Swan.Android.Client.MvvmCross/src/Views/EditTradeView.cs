/*
 * A portrait activity that shows the EditTradeView layout through TradingViewBase.
 */
using Android.App;
using Android.Content.PM;
using Cirrious.MvvmCross.Plugins.Messenger;
using Swan.Android.Client.MvvmCross.Views;
using Swan.Public.Api.Trading.Client.v001.UI;
using Swan.Public.Api.Trading.Client.v001.UI.Messaging;

namespace Swan.Android.Client.MvvmCross.Views
{
	/// <summary>
	/// Unlike TradingView, which passes false, this screen inflates TradingMenu, whose titles
	/// OverrideMenuText then replaces.
	/// </summary>
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public class EditTradeView : TradingViewBase
	{
		/// <summary>
		/// useTradingMenu is left at its default of true.
		/// </summary>
		public EditTradeView() : base(Resource.Layout.EditTradeView)
		{
		}
	}
}
