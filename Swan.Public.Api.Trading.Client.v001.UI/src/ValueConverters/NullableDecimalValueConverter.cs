/*
 * Passes values through unchanged on display and parses edited text back into a nullable decimal.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class NullableDecimalValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        /// <summary>
        /// Null, whitespace, non-string and unparseable input all become null. Parsing uses the
        /// current culture rather than the binding's culture.
        /// </summary>
        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var stringValue = value as string;

            if (string.IsNullOrWhiteSpace(stringValue))
                return null;

            decimal decimalValue;

            if (decimal.TryParse(stringValue, out decimalValue))
                return decimalValue;

            return null;
        }
    }
}
