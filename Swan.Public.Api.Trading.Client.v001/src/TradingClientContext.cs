using System.Threading;
using Swan.Api.Client.Instrumentation;
using Swan.Public.Api.Trading.Model.v001;

namespace Swan.Public.Api.Trading.Client.v001
{
    /// <summary>
    /// The shared client context plus the account configuration and base currency, which the
    /// session sets after login.
    /// </summary>
    internal class TradingClientContext : Swan.Api.Client.SwanClientContext, ISwanClientContext
    {
        public ConfigurationDto Configuration { get; set; }

        public CurrencyDto BaseCurrency { get; set; }

        public TradingClientContext(string clientIdentifier, ILogging logging, LoggingLevel loggingLevel, SynchronizationContext synchronizationContext)
            : base(clientIdentifier, logging, loggingLevel, synchronizationContext)
        {
        }
    }
}
