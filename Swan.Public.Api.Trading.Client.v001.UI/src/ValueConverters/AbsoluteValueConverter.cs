/*
 * Shows a decimal as its absolute value and parses edited text back into a decimal.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class AbsoluteValueConverter : MvxValueConverter<decimal, string>
    {
        protected override string Convert(decimal value, Type targetType, object parameter, CultureInfo culture)
        {
            return Math.Abs(value).ToString(culture);
        }

        /// <summary>
        /// A parsed negative number keeps its sign. TryParse here uses the current culture rather
        /// than the binding's culture. Text that does not parse goes to the base class behaviour.
        /// </summary>
        protected override decimal ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal decimalValue;
            if (decimal.TryParse(value, out decimalValue))
            {
                return decimalValue;
            }

            return base.ConvertBack(value, targetType, parameter, culture);
        }
    }
}
