/*
 * Looks up the binding parameter as a text key and uses the localized text as a format string,
 * with the number as {0}.
 */
using System;
using System.Globalization;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class LabelledValueConverter : TextServiceValueConverter<long>
    {
        protected override string Convert(long value, Type targetType, object parameter, CultureInfo culture)
        {                 
            return string.Format(TextService.SharedTextSource.GetText(parameter.ToString()), value);
        }
    }
}
