using Swan.Api.Client.Instrumentation;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace Swan.Api.Client
{
    /// <summary>
    /// A set of convenience methods for working with ISwanClient context
    /// </summary>
    internal static class SwanClientContextExtensions
    {
        /// <summary>
        /// Helper method to log exception
        /// </summary>
        /// <param name="swanClientContext"></param>
        /// <param name="loggingLevel"></param>
        /// <param name="message"></param>
        /// <param name="ex"></param>
        public static void Log(this ISwanClientContext swanClientContext, LoggingLevel loggingLevel, string message,
            Exception ex)
        {
            // ex is dereferenced, so a null exception throws here.
            var logMessage = string.Format("{0}\r\n{1}\r\n{2}", message, ex, ex.StackTrace);
            swanClientContext.Log(loggingLevel, logMessage);
        }
        
        /// <summary>
        /// Helper method to log timestamp + stopwatch
        /// </summary>
        /// <param name="swanClientContext"></param>
        /// <param name="loggingLevel"></param>
        /// <param name="stopwatch"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void Log(this ISwanClientContext swanClientContext, LoggingLevel loggingLevel, Stopwatch stopwatch,
            string message,
           params object[] args)
        {
            var elapsedString = string.Format("{0}ms elapsed. ", stopwatch.ElapsedMilliseconds);
            // Restart after reading so the next call reports only the time since this one, e.g.
            // 120ms then 35ms rather than 155ms.
            stopwatch.Restart();
            message = elapsedString + message;
            // The elapsed prefix becomes part of the format string; it holds no braces, so args
            // still line up.
            Log(swanClientContext, loggingLevel, message, args);
        }

        /// <summary>
        /// Method for logging messages.  If no logging is setup this writes to the console.  Timestamp is prefixed
        /// to the message before writing out.  Formatting provided by ToString("o")
        /// </summary>
        /// <param name="swanClientContext"></param>
        /// <param name="loggingLevel"></param>
        /// <param name="message"></param>
        /// <param name="args"></param>
        public static void Log(this ISwanClientContext swanClientContext, LoggingLevel loggingLevel, string message,
            params object[] args)
        {
            // don't do pointless string formatting
            if (LoggingUtils.IsLoggingValid(loggingLevel))
            {
                // The message is used as a format string only when arguments are supplied, and
                // before the prefix is added, so a message without arguments may hold braces.
                if (args != null && args.Length > 0)
                    message = string.Format(message, args);
                // Round-trip "o" format in UTC gives sortable, zone-free timestamps; the thread id
                // follows the level.
                message = string.Format("{0} {1} {2}: {3}", DateTime.UtcNow.ToString("o"), loggingLevel.ToString().ToUpper(),
                    GetIdentifier(), message);

                // A null context or null Logging falls back to the console, so logging never
                // throws for lack of a sink.
                if (swanClientContext == null || swanClientContext.Logging == null)
                {
                    Console.WriteLine(message);
                }
                else
                {
                    swanClientContext.Logging.Log(message, loggingLevel);
                }
            }

        }

        /// <summary>
        /// Helper method to get string identifier for key information
        /// </summary>
        /// <returns></returns>
        private static string GetIdentifier()
        {
            var threadId = Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture);
            return threadId;
        }

        /// <summary>
        /// Marshalls the calling thread back on any registered SynchronizationContext
        /// </summary>
        /// <param name="swanClientContext"></param>
        /// <param name="d"></param>
        public static void Marshal(this ISwanClientContext swanClientContext, SendOrPostCallback d)
        {
            if (swanClientContext != null && swanClientContext.SynchronizationContext != null)
            {
                // Post queues the callback asynchronously, so it runs after this method returns;
                // the fallback below runs it synchronously on the calling thread.
                swanClientContext.SynchronizationContext.Post(d, null);
            }
            else
            {
                d(null);
            }
        }
    }
}
