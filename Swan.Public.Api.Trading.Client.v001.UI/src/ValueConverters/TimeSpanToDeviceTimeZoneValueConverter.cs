/*
 * Shifts a nullable TimeSpan by the device's current UTC offset before passing it on to the next
 * converter.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public class TimeSpanToDeviceTimeZoneValueConverter : ChainingValueConverter<Nullable<TimeSpan>>
    {
        public TimeSpanToDeviceTimeZoneValueConverter(IMvxValueConverter next)
            : base(next)
        {
        }

        protected override object Convert(Nullable<TimeSpan> value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value gives an empty string and never reaches the next converter.
            if (!value.HasValue)
                return string.Empty;

            var timeSpan = value.Value;
            // The offset is the one in effect now, not at the moment the span describes. For
            // example, 23:00 with +02:00 becomes 1.01:00:00.
            var offset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
            var adjustedTimeSpan = timeSpan.Add(offset);

            return base.Convert(adjustedTimeSpan, targetType, parameter, culture);
        }
    }
}
