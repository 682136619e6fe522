/*
 * Shifts a nullable time by a signed number of minutes and passes null through, so 10:00 with -90
 * gives 08:30.
 */
using System;

namespace Swan.Public.Api.Trading.Client.v001.UI.Utilities
{
    public class TimeZoneConverter
    {
        public static DateTime? ApplyOffset(DateTime? dateTime, double utcOffsetMinutes)
        {
            if (!dateTime.HasValue)
            {
                return null;
            }
            return dateTime.Value.AddMinutes(utcOffsetMinutes);
        }
    }
}
