namespace Swan.Public.Api.Trading.Client.v001.UI.Session
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Swan.Api.Client.Instrumentation;
    using Swan.Public.Api.Trading.Client.v001.Factory;
    using Swan.Public.Api.Trading.Client.v001.Session;
    using Swan.Public.Api.Trading.Client.v001.UI.Providers;

    /// <summary>
    /// Creates sessions on the base URI the settings give for the session type
    /// ("BaseUri.{SessionType}"), with the client settings read at creation.
    /// </summary>
    public class SessionFactory : ISessionFactory
    {
        readonly IClientSettingsProvider _clientSettingsProvider;
        readonly SwanSessionFactory _swanSessionFactory;

        public SessionFactory(IClientSettingsProvider clientSettingsProvider, IClientInformationProvider clientInformationProvider, ILogging logging)
        {
            _clientSettingsProvider = clientSettingsProvider;
            _swanSessionFactory = new SwanSessionFactory(clientInformationProvider.ClientIdentifier, logging);
        }

        /// <summary>
        /// The session types whose base URI setting is present and not empty.
        /// </summary>
        public IList<SessionType> AvailableSessionTypes
        {
            get
            {
                string baseUri;
                return Enum.GetValues(typeof(SessionType)).Cast<SessionType>()
                    .Where(sessionType => TryGetBaseUri(sessionType, out baseUri))
                    .ToList();
            }
        }

        /// <summary>
        /// A session type with no base URI is refused by SwanSessionFactory (ArgumentNullException).
        /// </summary>
        public ISwanSession Create(SessionType sessionType)
        {
            string baseUri;
            TryGetBaseUri(sessionType, out baseUri);

            return _swanSessionFactory.Create(baseUri, _clientSettingsProvider.GetClientSettings());
        }

        bool TryGetBaseUri(SessionType sessionType, out string baseUri)
        {
            return _clientSettingsProvider.TryGetClientSetting("BaseUri." + sessionType, out baseUri)
                   && !string.IsNullOrWhiteSpace(baseUri);
        }
    }
}
