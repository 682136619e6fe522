/*
 * Helpers for value converters: default values for a Type, and reading a converter parameter that
 * names a TradeDirection, where a leading '!' turns the match into not-equal.
 */
using System;
using Cirrious.CrossCore;
using Cirrious.CrossCore.UI;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels;

namespace Swan.Public.Api.Trading.Client.v001.UI.ValueConverters
{
    public static class Extensions
    {
        public static bool IsNullable(this Type type)
        {
            return Nullable.GetUnderlyingType(type) != null;
        }

        public static object CreateDefault(this Type type)
        {
            // Reference types, a null type and Nullable<T> all yield null, and only plain value
            // types get a zero-initialized instance.
            if (type == null || !type.IsValueType || IsNullable(type))
                return null;
            return Activator.CreateInstance(type);
        }

        public static bool NotEquals(this string parameter)
        {
            return parameter.StartsWith("!");
        }

        public static TradeDirection ParseDirection(this string parameter)
        {
            TradeDirection converterDirection;

            // Every '!' is stripped, not just a leading one, so "!X" parses like "X", and a name
            // that does not parse throws.
            if (!Enum.TryParse(parameter.Replace("!", ""), out converterDirection))
            {
                throw new ArgumentException(string.Format("Parameter value {0} cannot be parsed", parameter), "parameter");
            }

            return converterDirection;
        }
    }
}
