/*
 * Reads a localised text entry as a boolean. Any text that bool.TryParse rejects, including null,
 * yields false, the default for bool.
 */
using Cirrious.MvvmCross.Localization;

namespace Swan.Public.Api.Trading.Client.v001.UI.Extensions
{
// ReSharper disable once InconsistentNaming
    public static class TextSourceExtensions
    {
        public static bool GetBoolSetting(this IMvxLanguageBinder binder, string key)
        {
            bool value;
            var success = bool.TryParse(binder.GetText(key), out value);
            if (success)
            {
                return value;
            }
            return default(bool);
        }
    }
}
