/*
 * Labels the expiry button with the localized "ExpiryButton" text while no expiry date is set, and
 * with the date in short form once one is.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.UI;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class OrderExpiryButtonTextValueConverter : TextServiceValueConverter<DateTime?>
    {
        protected override string Convert(DateTime? value, Type targetType, object parameter, CultureInfo culture)
        {
            string expiryText = TextService.SharedTextSource.GetText("ExpiryButton");

            // ToShortDateString follows the current thread culture, not the culture argument.
            return value == null ? expiryText : value.Value.ToShortDateString();
        }
    }
}
