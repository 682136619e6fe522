/*
 * A one-way converter that places the bound value as {0} in the format string given to the
 * constructor.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class FormatValueConverter : IMvxValueConverter
    {
        protected string format = "{0:hh}:{0:mm}";
        public FormatValueConverter(string format)
        {
            this.format = format;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return String.Format(format, value);
        }

        /// <summary>
        /// Any attempt to write back through this converter throws NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
