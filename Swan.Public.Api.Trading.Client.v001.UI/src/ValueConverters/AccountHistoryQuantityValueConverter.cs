/*
 * Shows a signed quantity as a localized Buy or Sell word followed by its magnitude. For example,
 * -5 gives the Sell text plus " 5"; zero counts as Buy.
 */
using System;
using System.Globalization;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class AccountHistoryQuantityValueConverter : TextServiceValueConverter<decimal>
    {
        protected override string Convert(decimal value, Type targetType, object parameter, CultureInfo culture)
        {
            var prefix = value < 0 ? TextService.SharedTextSource.GetText("Sell") : TextService.SharedTextSource.GetText("Buy");
            return prefix + " " + Math.Abs(value);
        }
    }
}
