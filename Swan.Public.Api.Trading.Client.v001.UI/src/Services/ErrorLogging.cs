/*
 * Base ILogging implementation that turns fatal-level log calls into published
 * UnhandledExceptionMessages, which ErrorReportingService stores as session errors. Subclasses
 * supply the messenger and the client information provider and may override Log.
 */
namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using System.Text;

    using Cirrious.MvvmCross.Plugins.Messenger;

    using Swan.Api.Client.Instrumentation;
    using Swan.Public.Api.Trading.Client.v001.UI.Messaging;
    using Swan.Public.Api.Trading.Client.v001.UI.Providers;

    public abstract class ErrorLogging : ILogging
    {
        protected IMvxMessenger Messenger { get; private set; }
        
        protected IClientInformationProvider ClientInformationProvider { get; private set; }

        protected ErrorLogging(IMvxMessenger messenger, IClientInformationProvider clientInformationProvider)
        {
            ClientInformationProvider = clientInformationProvider;
            Messenger = messenger;
        }

        public virtual void Log(string message, LoggingLevel loggingLevel)
        {
            // Depends on the enum order: only Fatal and any level defined above it are
            // published; lower levels are dropped here.
            if (loggingLevel >= LoggingLevel.Fatal)
            {
                var clientIdentifier = ClientInformationProvider.ClientIdentifier;

                // The report text is the client identifier, a space, the log message and a
                // newline, followed by the current stack trace, which includes this Log frame.
                var sb = new StringBuilder(clientIdentifier);
                sb.Append(' ').AppendLine(message);
                var stackTrace = Environment.StackTrace;
                sb.Append(stackTrace);

                // The whole text travels as the message's trace; the two other arguments are null.
                var unhandledExceptionMessage = new UnhandledExceptionMessage(this, null, null, sb.ToString());
                Messenger.Publish(unhandledExceptionMessage);
            }
        }

    }
}
