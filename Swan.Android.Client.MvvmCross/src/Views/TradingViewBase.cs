/*
 * Base for trading screens that always passes false to ViewBase. When useTradingMenu is true,
 * which is the default, it inflates the trading menu into the options menu; otherwise ViewBase
 * builds the menu.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Swan.Android.Client.MvvmCross.Views;

namespace Swan.Android.Client.MvvmCross.Views
{
	[Activity(Theme = "@style/SwanDefaultTheme", ScreenOrientation = ScreenOrientation.Portrait)]
	public abstract class TradingViewBase : ViewBase
	{
		private readonly bool _useTradingMenu;

		protected TradingViewBase(int viewId, bool useTradingMenu = true)
			: base(viewId, false)
		{
			_useTradingMenu = useTradingMenu;
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			if (_useTradingMenu)
			{
				MenuInflater.Inflate(Resource.Menu.TradingMenu, menu);
				OverrideMenuText(menu);
				// Returning true tells Android to display the menu just inflated and relabelled.
				return true;
			}

			return base.OnCreateOptionsMenu(menu);
		}
	}
}
