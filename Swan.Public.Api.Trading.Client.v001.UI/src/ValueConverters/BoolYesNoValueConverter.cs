/*
 * Turns a boolean into the shared text source's localized "Yes" or "No" string.
 */
using System;
using System.Globalization;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class BoolYesNoValueConverter : TextServiceValueConverter<bool>
    {        
        protected override string Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return TextService.SharedTextSource.GetText((value) ? "Yes" : "No");
        }
    }
}
