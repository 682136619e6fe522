namespace Swan.Public.Api.Trading.Client.v001.UI.Services
{
    using System;
    using System.Collections.Generic;

    using Cirrious.CrossCore;
    using Cirrious.CrossCore.Platform;
    using Cirrious.MvvmCross.Plugins.Messenger;

    using Swan.Public.Api.Trading.Client.v001.UI.Messaging;

    /// <summary>
    /// Grabs relevant MVX trace so it can be passed 
    /// as part of the SessionError object for reporting purposes.
    /// </summary>
    public class ErrorReportingTrace : IErrorReportingTrace, IMvxTrace
    {
        readonly LinkedList<string> _traceList;

        public ErrorReportingTrace()
        {
            _traceList = new LinkedList<string>();
        }

        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
            // The message delegate is evaluated even for diagnostic traces, before the level check
            // runs.
            Trace(level, tag, message());
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            if (level == MvxTraceLevel.Diagnostic)
            {
                return;
            }

            var finalMessage = tag + ":" + level + ":" + message;
            // These known trace lines are skipped so they neither fill the trace list nor trigger
            // a report.
            if (finalMessage.Contains("Language file could not be loaded") // EN-AU-Bespoke is not used within the MVX-WinForms port
                || finalMessage.Contains("View type not found - TableRow")                // Check not implemented on MVX-WinForms port
                || finalMessage.Contains("View type not found - ScrollView"))            // Check not implemented on MVX-WinForms port
            {
                return;
            }

            PushToList(level, finalMessage);

            // if there is an Error publish an UnhandledExceptionMessage 
            if (level == MvxTraceLevel.Error)
            {
                // The trace is cleared as it is sent, so each report holds only the lines since
                // the previous error, newest first.
                var trace = GetAndClearTrace();

                var unhandledExceptionMessage = new UnhandledExceptionMessage(this, null, null, trace);
                MvxMessenger.Publish(unhandledExceptionMessage);
            }
        }

        IMvxMessenger MvxMessenger
        {
            // Resolved on every use rather than in the constructor, so the trace can be created
            // before the messenger is registered.
            get { return Mvx.Resolve<IMvxMessenger>(); }
        }

        /// <summary>
        /// Required so errors can be stored with the SessionError
        /// </summary>
        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            // The message is a format string; braces in it must be escaped or string.Format
            // throws.
            Trace(level, tag, string.Format(message, args));
        }

        public string GetAndClearTrace()
        {
            string trace = string.Join("\r\n", _traceList);
            _traceList.Clear();

            return trace;
        }

        void PushToList(MvxTraceLevel level, string traceMessage)
        {
            if (level == MvxTraceLevel.Diagnostic)
            {
                return;
            }

            // The check runs before the add, so the list can grow to eleven entries; the oldest,
            // at the end, is removed first.
            if (_traceList.Count > 10)
            {
                _traceList.RemoveLast();
            }

            _traceList.AddFirst(traceMessage);
        }
    }
}
