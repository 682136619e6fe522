using Swan.Api.Client.Lightstreamer.Client;
using Swan.Api.Model;

namespace Swan.Api.Client.Lightstreamer.Client
{
    /// <summary>
    /// Lightstreamer connection factory interface
    /// </summary>
    internal interface ILsClientConnectionFactory
    {
        /// <summary>
        /// Get a new Lightstreamer connection
        /// </summary>
        /// <param name="configuration">configuration from the system/rest interface</param>
        /// <param name="accountOperatorId">Account operator ID to use</param>
        /// <param name="username">Username to authorize a connection</param>
        /// <param name="password">Password to authorize the connection</param>
        /// <returns></returns>
        ILsClientConnection Get(LightstreamerConfigurationDto configuration, int accountOperatorId, string username,
            string password);

    }
}
