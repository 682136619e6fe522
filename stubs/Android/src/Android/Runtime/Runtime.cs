// Stand-in for Mono.Android: Android.Runtime (IJavaObject, JniHandleOwnership, RegisterAttribute,
// AndroidEnvironment, ResourceIdManager).
using System;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0
    }

    /// <summary>
    /// Names the Java class a managed class stands for; kept for the reader only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }

    public static class AndroidEnvironment
    {
        /// <summary>
        /// Raised when a call from the device into the app (a lifecycle callback, a click, a posted
        /// action, a broadcast) throws. A handler that sets Handled keeps the app alive; otherwise
        /// the exception goes on to the host, as a crash would.
        /// </summary>
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        internal static void RunCallback(Action callback)
        {
            try
            {
                callback();
            }
            catch (Exception exception)
            {
                var raiser = UnhandledExceptionRaiser;
                if (raiser == null)
                {
                    throw;
                }

                var args = new RaiseThrowableEventArgs(exception);
                raiser(null, args);
                if (!args.Handled)
                {
                    throw;
                }
            }
        }
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// On a device this renumbers the ids of resources merged in from libraries. The stand-in
        /// merges no library resources, so the app's own ids stand as they are.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}
