using System;
using System.Globalization;
using Android.App;
using Cirrious.CrossCore.Converters;
using Swan.Android.Client.MvvmCross;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    /// <summary>
    /// Picks the drawable for each menu option, with the alert icon as the fallback for anything
    /// unlisted.
    /// </summary>
    public class AndroidMenuItemOptionImageValueConverter : MvxValueConverter<MenuItemOption, int>
    {
        protected override int Convert(MenuItemOption value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                // ImpliedCreateDeals uses the same alert icon as the default case, so the two look
                // alike on screen.
                case MenuItemOption.ImpliedCreateDeals:
                    return Resource.Drawable.status_alert_dark;
                case MenuItemOption.CreateWorkingOrder:
                    return Resource.Drawable.buys_dark;
                case MenuItemOption.History:
                    return Resource.Drawable.account_data_dark;
                case MenuItemOption.Favourite:
                    // Favourite reuses the suspended-market status icon.
                    return Resource.Drawable.status_ExclusionOverlay_dark;
                case MenuItemOption.Share:
                    return Resource.Drawable.share_dark;
                case MenuItemOption.EditWorkingOrder:
                    return Resource.Drawable.edit_dark;
                case MenuItemOption.DeleteWorkingOrder:
                    return Resource.Drawable.delete_dark;
                case MenuItemOption.TimeSeries:
                    return Resource.Drawable.time_series_dark;
                case MenuItemOption.News:
                    return Resource.Drawable.newspaper_dark;
                case MenuItemOption.News2:
                    return Resource.Drawable.new_info_dark;
                case MenuItemOption.PriceAlert:
                    return Resource.Drawable.alert_dark;
                // CreateDeal has no case here, so it gets the alert icon.
                default:
                    return Resource.Drawable.status_alert_dark;
            }
        }
    }
}
