/*
 * Builds a ClientSettings object from text looked up by key in the text service's shared text
 * source. The string lookup is the base step: each typed overload calls it and then parses the
 * text with the matching TryParse, so its out value is either the parsed value or the supplied
 * default. GetClientSettings runs these typed lookups over a fixed set of keys, passing each
 * property's current value as the default, and copies back only successful results.
 * OpenConnectionRetryAttempts is set to 1 outright rather than read from the text source.
 */
using System.Collections.Generic;
using Swan.Api.Client;
using Swan.Public.Api.Trading.Client.v001.UI.Services;

namespace Swan.Public.Api.Trading.Client.v001.UI.Providers
{
    /// <summary>
    /// Reads client settings from the shared text source; a setting that is absent or fails to
    /// parse leaves the caller's default in place.
    /// </summary>
    public class ClientSettingsProvider : IClientSettingsProvider
    {
        /// <summary>
        /// Each lookup goes through this service's SharedTextSource property at call time rather
        /// than keeping the source in a field.
        /// </summary>
        private readonly ITextService _textService;
        public ClientSettingsProvider(ITextService textService)
        {
            _textService = textService;
        }

        public bool TryGetClientSetting(string clientSettingKey, out string clientSetting)
        {
            // Empty on failure so callers never see an unassigned value.
            clientSetting = string.Empty;

            try
            {
                // Only KeyNotFoundException means missing; any other exception from the text
                // source propagates.
                clientSetting = _textService.SharedTextSource.GetText(clientSettingKey);
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
            // True only means the key was found; the text may still be empty or not parseable,
            // which the typed overloads deal with.
            return true;
        }

        public bool TryGetClientSetting(string clientSettingKey, int defaultClientSetting, out int clientSetting)
        {
            // The default is returned both when the key is missing and when the text is not a
            // valid int.
            clientSetting = defaultClientSetting;
            string setting;
            int settingValue;

            if (TryGetClientSetting(clientSettingKey, out setting)
                &&
                int.TryParse(setting, out settingValue))
            {
                // Example: text "30" yields 30 and true; text "abc" or a missing key keeps the
                // default and yields false.
                clientSetting = settingValue;
                return true;
            }

            return false;
        }

        /// <summary>
        /// double.TryParse without a culture argument parses with the current culture, so the same
        /// text can parse differently depending on its decimal separator.
        /// </summary>
        public bool TryGetClientSetting(string clientSettingKey, double defaultClientSetting, out double clientSetting)
        {
            clientSetting = defaultClientSetting;
            string setting;
            double settingValue;

            if (TryGetClientSetting(clientSettingKey, out setting)
                &&
                double.TryParse(setting, out settingValue))
            {
                clientSetting = settingValue;
                return true;
            }

            return false;
        }

        /// <summary>
        /// bool.TryParse accepts "true" or "false" in any casing, with surrounding whitespace; text
        /// such as "1" or "yes" leaves the default.
        /// </summary>
        public bool TryGetClientSetting(string clientSettingKey, bool defaultClientSetting, out bool clientSetting)
        {
            clientSetting = defaultClientSetting;
            string setting;
            bool settingValue;

            if (TryGetClientSetting(clientSettingKey, out setting)
                &&
                bool.TryParse(setting, out settingValue))
            {
                clientSetting = settingValue;
                return true;
            }

            return false;
        }

        public ClientSettings GetClientSettings()
        {
            // Each value starts from ClientSettings' own default and is replaced only when the
            // text resource supplies a parseable value.
            var output = new ClientSettings();

            // defaults
            int intValue;
            if (TryGetClientSetting("RequestTimeoutInSeconds", output.RequestTimeoutInSeconds, out intValue))
            {
                output.RequestTimeoutInSeconds = intValue;
            }

            bool boolValue;
            if (TryGetClientSetting("RequestContentCompression", output.RequestContentCompression, out boolValue))
            {
                output.RequestContentCompression = boolValue;
            }

            double doubleValue;
            if (TryGetClientSetting("CollectionMaxItemUpdatesPerSecond", output.CollectionMaxItemUpdatesPerSecond, out doubleValue))
            {
                output.CollectionMaxItemUpdatesPerSecond = doubleValue;
            }

            // doubleValue is reused here; every TryGetClientSetting call assigns its out value, so
            // nothing carries over from the previous key.
            if (TryGetClientSetting("IndividualMaxItemUpdatesPerSecond", output.IndividualMaxItemUpdatesPerSecond, out doubleValue))
            {
                output.IndividualMaxItemUpdatesPerSecond = doubleValue;
            }

            // non-defaults
            output.OpenConnectionRetryAttempts = 1;

            // http
            if (TryGetClientSetting("ForcePolling", output.ForcePolling, out boolValue))
            {
                output.ForcePolling = boolValue;
            }

            if (TryGetClientSetting("UseLongPolling", output.UseLongPolling, out boolValue))
            {
                output.UseLongPolling = boolValue;
            }

            // streaming
            if (TryGetClientSetting("KeepAliveInMilliseconds", output.KeepAliveInMilliseconds, out intValue))
            {
                output.KeepAliveInMilliseconds = intValue;
            }

            // Each key is read on its own, so a bad value for one setting leaves the others
            // unaffected.
            if (TryGetClientSetting("NoActivityTimeoutInSeconds", output.NoActivityTimeoutInSeconds, out intValue))
            {
                output.NoActivityTimeoutInSeconds = intValue;
            }

            if (TryGetClientSetting("ReconnectionTimeoutInSeconds", output.ReconnectionTimeoutInSeconds, out intValue))
            {
                output.ReconnectionTimeoutInSeconds = intValue;
            }

            // The object is returned even when no key was found, holding ClientSettings' own
            // defaults plus the fixed retry count.
            return output;
        }
    }
}
