/*
 * A base for services that log. It keeps the injected ILogging and offers Log overloads that tag
 * each entry with the concrete service's runtime type, using Information when no level is given.
 * Deriving from MvxNavigatingObject gives services the MvvmCross navigation helpers.
 */
using System;
using Cirrious.MvvmCross.ViewModels;
using Swan.Api.Client.Extensions;
using Swan.Api.Client.Instrumentation;

namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    public abstract class ServiceBase : MvxNavigatingObject
    {
        protected ServiceBase(ILogging logging)
        {
            Logging = logging;
        }

        protected ILogging Logging { get; private set; }

        protected void Log(string message, params object[] args)
        {
            Logging.Log(GetType(), LoggingLevel.Information, message, args);
        }
        protected void Log(LoggingLevel loggingLevel, string message, params object[] args)
        {
            Logging.Log(GetType(), loggingLevel, message, args);
        }
        /// <summary>
        /// For a message plus one Exception, C# prefers this overload to the params form, so the
        /// exception is passed as an exception rather than as a format argument.
        /// </summary>
        protected void Log(string message, Exception ex)
        {
            Logging.Log(GetType(), LoggingLevel.Information, message, ex);
        }

        protected void Log(LoggingLevel loggingLevel, string message, Exception ex)
        {
            Logging.Log(GetType(), loggingLevel, message, ex);
        }
    }
}
