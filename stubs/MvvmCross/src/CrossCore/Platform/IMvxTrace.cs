// Stand-in for MvvmCross 3 (Cirrious.CrossCore.Platform trace): own code written from the callers in 005 and 001.
using System;

namespace Cirrious.CrossCore.Platform
{
    public enum MvxTraceLevel
    {
        Diagnostic,
        Warning,
        Error
    }

    /// <summary>Receives the framework's trace output; the platform registers one in the container.</summary>
    public interface IMvxTrace
    {
        void Trace(MvxTraceLevel level, string tag, Func<string> message);

        void Trace(MvxTraceLevel level, string tag, string message);

        void Trace(MvxTraceLevel level, string tag, string message, params object[] args);
    }

    /// <summary>Sends a framework trace line to the registered IMvxTrace, if there is one.</summary>
    public static class MvxTrace
    {
        public const string Tag = "mvx";

        public static void Trace(MvxTraceLevel level, string message)
        {
            IMvxTrace trace;
            if (Mvx.TryResolve(out trace))
            {
                trace.Trace(level, Tag, message);
            }
        }
    }
}
