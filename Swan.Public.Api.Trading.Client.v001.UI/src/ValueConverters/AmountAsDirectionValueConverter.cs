/*
 * Maps an amount to the localized Buy text when it is zero or positive, and to the Sell text
 * otherwise.
 */
using System;
using System.Globalization;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class AmountAsDirectionValueConverter : TextServiceValueConverter<decimal>
    {
        protected override string Convert(decimal value, Type targetType, object parameter, CultureInfo culture)
        {
            return value >= 0 ? TextService.SharedTextSource.GetText("Buy") : TextService.SharedTextSource.GetText("Sell");
        }
    }
}
