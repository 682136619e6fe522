// Stand-in for MvvmCross 3 (main-thread dispatcher): own code written from the callers in 005 and 001.
using System;

namespace Cirrious.CrossCore.Platform
{
    /// <summary>
    /// Set by the platform (registered in the container): runs the action on the UI thread, at
    /// once when already on it, else queued. Without one, actions run on the calling thread.
    /// </summary>
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action);
    }

    internal static class MvxMainThread
    {
        public static void Run(Action action)
        {
            IMvxMainThreadDispatcher dispatcher;
            if (Mvx.TryResolve(out dispatcher))
            {
                dispatcher.RequestMainThreadAction(action);
            }
            else
            {
                action();
            }
        }
    }
}
