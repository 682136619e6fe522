/*
 * Looks up client settings by key as string, int, double or bool; each overload reports through
 * its bool result whether the lookup succeeded, and GetClientSettings returns the whole
 * ClientSettings object.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Providers
{
    using Swan.Api.Client;

    public interface IClientSettingsProvider
    {
        bool TryGetClientSetting(string clientSettingKey, out string clientSetting);

        bool TryGetClientSetting(string clientSettingKey, int defaultClientSetting, out int clientSetting);

        bool TryGetClientSetting(string clientSettingKey, double defaultClientSetting, out double clientSetting);

        bool TryGetClientSetting(string clientSettingKey, bool defaultClientSetting, out bool clientSetting);

        ClientSettings GetClientSettings();
    }
}
