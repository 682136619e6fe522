/*
 * Maps zero to Collapsed, which takes the element out of layout, and maps any other value,
 * negatives included, to Visible.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class ZeroVisibilityValueConverter : MvxBaseVisibilityValueConverter<Decimal>
    {
        protected override MvxVisibility Convert(decimal value, object parameter, CultureInfo culture)
        {
            return value == 0 ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }
}
