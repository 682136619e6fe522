/*
 * Treats a nullable DateTime as UTC, converts it to the device's local time zone, and passes the
 * result down the converter chain.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class DateTimeToDeviceTimeZoneValueConverter
        : ChainingValueConverter<DateTime?>
    {
        public DateTimeToDeviceTimeZoneValueConverter(IMvxValueConverter next = null)
            : base(next)
        {
        }

        protected override object Convert(DateTime? value, Type targetType, object parameter, CultureInfo culture)
        {

            // A null value skips the time-zone conversion and passes straight through to the next
            // converter, or back unchanged.
            if (!value.HasValue)
                return base.Convert(value, targetType, parameter, culture);

            var utcTime = value.Value;
            var localTime = TimeZone.CurrentTimeZone.ToLocalTime(utcTime);

            return base.Convert(localTime, targetType, parameter, culture);

        }        
    }
}
