/*
 * Holds the client identifier, logger and synchronization context for one client, all read-only
 * after construction.
 */
using System.Threading;
using Swan.Api.Client.Instrumentation;

namespace Swan.Api.Client
{
    internal class SwanClientContext : ISwanClientContext
    {
        public string ClientIdentifier { get; private set; }

        public ILogging Logging { get; private set; }

        public SynchronizationContext SynchronizationContext { get; private set; }

        public SwanClientContext(string clientIdentifier, ILogging logging, LoggingLevel loggingLevel, SynchronizationContext synchronizationContext)
        {
            ClientIdentifier = clientIdentifier;
            Logging = logging;

            // BaseLoggingLevel is set through the LoggingUtils type, so it is static, and the most
            // recently constructed context decides the level for everything that reads it.
            LoggingUtils.BaseLoggingLevel = loggingLevel;

            SynchronizationContext = synchronizationContext;
        }
    }
}
