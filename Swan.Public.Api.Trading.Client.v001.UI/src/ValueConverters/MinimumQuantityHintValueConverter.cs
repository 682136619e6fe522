/*
 * Turns a decimal minimum quantity into a hint string made of the localized "MinimumQuantity"
 * text, a space, then the number.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Localization;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class MinimumQuantityHintValueConverter : TextServiceValueConverter<decimal>
    {
        protected override string Convert(decimal value, Type targetType, object parameter, CultureInfo culture)
        {
            string formatTemplate = TextService.SharedTextSource.GetText("MinimumQuantity");
            // string.Format without a provider prints the decimal in the current thread culture,
            // not the culture argument.
            return string.Format("{0} {1}", formatTemplate, value);
        }
    }
}
