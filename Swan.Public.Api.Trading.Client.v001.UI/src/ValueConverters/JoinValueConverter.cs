/*
 * Joins strings with the binding parameter as the separator, and gives an empty string for a null
 * sequence. The parameter must be non-null whenever the sequence is non-null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class JoinValueConverter : MvxValueConverter<IEnumerable<string>, string>
    {
        protected override string Convert(IEnumerable<string> value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = "";
            if (value != null)
            {
                result = string.Join(parameter.ToString(), value);
            }
            return result;
        }
    }
}
