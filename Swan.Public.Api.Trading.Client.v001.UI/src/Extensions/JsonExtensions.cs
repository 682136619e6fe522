/*
 * Wraps ServiceStack JSON conversion as string extensions after setting process-wide options once:
 * null values are written, deserialization errors throw, dates use ISO 8601, and enums are written
 * as integers.
 */
using ServiceStack.Text;

namespace Swan.Public.Api.Trading.Client.v001.UI.Extensions
{
    public static class JsonExtensions
    {
        /// <summary>
        /// Runs once, before either method is first used; JsConfig is global, so these settings
        /// also reach other ServiceStack serialization in the process.
        /// </summary>
        static JsonExtensions()
        {
            JsConfig.IncludeNullValues          = true;
            JsConfig.ThrowOnDeserializationError = true;
            JsConfig.DateHandler                = DateHandler.ISO8601;
            JsConfig.TreatEnumAsInteger         = true;
        }

        public static string ToJson(this object value)
        {
            return ServiceStack.StringExtensions.ToJson<object>(value);
        }

        public static T FromJson<T>(this string json)
        {
            // The literal text null is passed on as a null reference rather than as a
            // four-character string.
            if (json == "null")
            {
                json = null;
            }
            return ServiceStack.StringExtensions.FromJson<T>(json);
        }
    }
}
