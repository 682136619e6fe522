/*
 * Maps each menu option to an Android view state. Five options are shown, and everything else,
 * including TradeBooking and any value outside the listed cases, is hidden.
 */
using System;
using System.Globalization;
using Android.Views;
using Cirrious.CrossCore.Converters;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    /// <summary>
    /// Decides which menu options appear; every option not listed is Gone.
    /// </summary>
    public class MenuItemOptionVisibilityValueConverter : MvxValueConverter<MenuItemOption, ViewStates>
    {
        protected override ViewStates Convert(MenuItemOption value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case MenuItemOption.OrderBooking:
                case MenuItemOption.AccountHistory:
                case MenuItemOption.AddToWatchlist:
                case MenuItemOption.Chart:
                case MenuItemOption.MarketInfo:
                    return ViewStates.Visible;
                // Gone rather than Invisible, so hidden options also take up no space in the
                // layout.
                default:
                    return ViewStates.Gone;
            }
        }
    }
}
