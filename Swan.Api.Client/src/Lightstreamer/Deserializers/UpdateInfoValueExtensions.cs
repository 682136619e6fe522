using System;
using System.Globalization;
using Lightstreamer.DotNet.Client;

namespace Swan.Api.Client.Lightstreamer.Deserializers
{
    /// <summary>
    /// Typed reads of the field values of an update (positions 1-based). Numbers are in invariant
    /// culture, enums their integer value (or name); the nullable reads give null for an absent or empty value.
    /// </summary>
    internal static class UpdateInfoValueExtensions
    {
        /// <summary>
        /// NumberStyles.Integer allows surrounding whitespace and a leading sign, but no decimal
        /// point or group separator. "1.0" throws FormatException, null throws
        /// ArgumentNullException, and a value out of range throws OverflowException.
        /// </summary>
        public static int GetInt(this IUpdateInfo update, int fieldPos)
        {
            return int.Parse(update.GetNewValue(fieldPos), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static int? GetIntNullable(this IUpdateInfo update, int fieldPos)
        {
            return IsEmpty(update, fieldPos) ? (int?)null : update.GetInt(fieldPos);
        }

        public static long GetLong(this IUpdateInfo update, int fieldPos)
        {
            return long.Parse(update.GetNewValue(fieldPos), NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public static long? GetLongNullable(this IUpdateInfo update, int fieldPos)
        {
            return IsEmpty(update, fieldPos) ? (long?)null : update.GetLong(fieldPos);
        }

        public static decimal GetDecimal(this IUpdateInfo update, int fieldPos)
        {
            // NumberStyles.Float accepts a decimal point and an exponent but no group separator,
            // so "1e2" gives 100 and "1,000" throws.
            return decimal.Parse(update.GetNewValue(fieldPos), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static decimal? GetDecimalNullable(this IUpdateInfo update, int fieldPos)
        {
            return IsEmpty(update, fieldPos) ? (decimal?)null : update.GetDecimal(fieldPos);
        }

        public static double GetDouble(this IUpdateInfo update, int fieldPos)
        {
            return double.Parse(update.GetNewValue(fieldPos), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static bool GetBool(this IUpdateInfo update, int fieldPos)
        {
            // bool.Parse ignores case and surrounding whitespace. "1" or "yes" throws
            // FormatException.
            return bool.Parse(update.GetNewValue(fieldPos));
        }

        public static bool? GetBoolNullable(this IUpdateInfo update, int fieldPos)
        {
            return IsEmpty(update, fieldPos) ? (bool?)null : update.GetBool(fieldPos);
        }

        public static T GetEnum<T>(this IUpdateInfo update, int fieldPos) where T : struct
        {
            // The match ignores case. A numeric string is cast without checking that the value is
            // defined, so "99" gives (T)99.
            return (T)Enum.Parse(typeof(T), update.GetNewValue(fieldPos), true);
        }

        public static T? GetEnumNullable<T>(this IUpdateInfo update, int fieldPos) where T : struct
        {
            return IsEmpty(update, fieldPos) ? (T?)null : update.GetEnum<T>(fieldPos);
        }

        public static Guid GetGuid(this IUpdateInfo update, int fieldPos)
        {
            return Guid.Parse(update.GetNewValue(fieldPos));
        }

        public static DateTime GetDateTime(this IUpdateInfo update, int fieldPos, DateTimeFormatInfo formatInfo)
        {
            // RoundtripKind takes Kind from the text. A trailing Z gives Utc and no zone gives
            // Unspecified.
            return DateTime.Parse(update.GetNewValue(fieldPos), formatInfo, DateTimeStyles.RoundtripKind);
        }

        public static DateTime? GetDateTimeNullable(this IUpdateInfo update, int fieldPos, DateTimeFormatInfo formatInfo)
        {
            return IsEmpty(update, fieldPos) ? (DateTime?)null : update.GetDateTime(fieldPos, formatInfo);
        }

        public static TimeSpan? GetTimeSpanNullable(this IUpdateInfo update, int fieldPos)
        {
            return IsEmpty(update, fieldPos) ? (TimeSpan?)null : TimeSpan.Parse(update.GetNewValue(fieldPos), CultureInfo.InvariantCulture);
        }

        private static bool IsEmpty(IUpdateInfo update, int fieldPos)
        {
            // Whitespace is not empty, so " " reaches the parser and throws there.
            return string.IsNullOrEmpty(update.GetNewValue(fieldPos));
        }
    }
}
