/*
 * Maps a market's trading state to the Android drawable id used as its status icon in MvvmCross
 * bindings. OrdersOnly, NoTrading and Open each have their own icon, and any other state falls
 * back to the alert icon.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using Swan.Public.Api.Trading.Model.v001;
using Android.App;
using Swan.Android.Client.MvvmCross;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
	public class AndroidMarketStatusImageValueConverter : MvxValueConverter<MarketTradingState, int>
	{
		protected override int Convert(MarketTradingState value, Type targetType, object parameter, CultureInfo culture)
		{
			switch (value)
			{
				case MarketTradingState.OrdersOnly:
					return Resource.Drawable.status_maintenancewarning_dark;
				// NoTrading shares its icon with the Favourite menu option.
				case MarketTradingState.NoTrading:
					return Resource.Drawable.status_ExclusionOverlay_dark;
				case MarketTradingState.Open:
					return Resource.Drawable.status_ok_dark;
				default:
					return Resource.Drawable.status_alert_dark;
			}
		}
	}
}
