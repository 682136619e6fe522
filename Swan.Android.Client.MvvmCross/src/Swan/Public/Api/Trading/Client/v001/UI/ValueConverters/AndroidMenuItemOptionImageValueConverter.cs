/*
 * Maps a menu option to the drawable id of its icon for MvvmCross bindings. Each listed option has
 * a fixed icon, and any value not listed gets the alert icon.
 */
using System;
using System.Globalization;
using Android.App;
using Cirrious.CrossCore.Converters;
using Swan.Android.Client.MvvmCross;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class AndroidMenuItemOptionImageValueConverter : MvxValueConverter<MenuItemOption, int>
    {
        protected override int Convert(MenuItemOption value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                // TradeBooking uses the same alert icon as the default case, so the two look
                // alike on screen.
                case MenuItemOption.TradeBooking:
                    return Resource.Drawable.status_alert_dark;
                case MenuItemOption.OrderBooking:
                    return Resource.Drawable.buys_dark;
                case MenuItemOption.AccountHistory:
                    return Resource.Drawable.account_data_dark;
                case MenuItemOption.AddToWatchlist:
                    // AddToWatchlist reuses the icon that the market status converter shows for
                    // NoTrading.
                    return Resource.Drawable.status_ExclusionOverlay_dark;
                case MenuItemOption.Chart:
                    return Resource.Drawable.time_series_dark;
                case MenuItemOption.MarketInfo:
                    // ViewBase.OnOptionsItemSelected never yields MarketInfo; its news item
                    // publishes ShowMarketInfoMessage instead.
                    return Resource.Drawable.newspaper_dark;
                default:
                    return Resource.Drawable.status_alert_dark;
            }
        }
    }
}
