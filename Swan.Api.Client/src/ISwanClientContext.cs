using Swan.Api.Client.Instrumentation;
using System.Threading;

namespace Swan.Api.Client
{
    /// <summary>
    /// Holds internal state for the swan clients
    /// </summary>
    internal interface ISwanClientContext
    {
        /// <summary>
        /// An identifier for a Swan Client (i.e. an instance) - used for debugging purposes
        /// </summary>
        string ClientIdentifier { get; }

        /// <summary>
        /// Implementation of the logging interface for marshalling log messages between the dll and application
        /// </summary>
        ILogging Logging { get; }
 
        /// <summary>
        /// Provides the synchronization context that allows us to marshal calls on to the main thread 
        ///  (i.e. allows the library to be used in GUI apps
        /// </summary>
        SynchronizationContext SynchronizationContext { get; }
    }
}
