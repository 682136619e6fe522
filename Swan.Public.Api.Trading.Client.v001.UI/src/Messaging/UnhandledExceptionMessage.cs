/*
 * A messenger message that bundles an exception with an arbitrary state object and a trace string,
 * all set once in the constructor. A subscriber therefore gets everything needed to report the
 * failure. None of the three values is checked for null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Cirrious.MvvmCross.Plugins.Messenger;

namespace Swan.Public.Api.Trading.Client.v001.UI.Messaging
{
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Mix of serializable classes and actual message class")]
    public class UnhandledExceptionMessage : MvxMessage
    {
        public object State { get; private set; }

        public Exception Exception { get; private set; }

        public string Trace { get; private set; }

        public UnhandledExceptionMessage(object sender, object state, Exception exception, string trace) : base(sender)
        {
            State = state;
            Exception = exception;
            Trace = trace;
        }
    }
}
