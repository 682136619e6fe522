/*
 * Shows a nullable decimal's absolute value as culture-formatted text. A null or non-decimal input
 * gives null. ConvertBack comes from the base class.
 */
using System;
using System.Globalization;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class NullableAbsoluteValueConverter : NullableDecimalValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var nullableDecimal = value as decimal?;

            if (!nullableDecimal.HasValue)
                return null;

            return Math.Abs(nullableDecimal.Value).ToString(culture);
        }
    }
}
