// Stand-in for Mono.Android: Android.OS (Bundle, IBinder, Build, Looper, Handler).
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using Android.Runtime;

namespace Android.OS
{
    /// <summary>
    /// Saved instance state. Nothing is saved across runs here, so activities are always created
    /// with a null bundle.
    /// </summary>
    public sealed class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder : IJavaObject
    {
    }

    /// <summary>
    /// A token; each activity window has one.
    /// </summary>
    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public class Build : Java.Lang.Object
    {
        /// <summary>
        /// The stand-in device runs on the host, so it reports the host's operating system and the
        /// runtime in place of the Android release and API level.
        /// </summary>
        public class VERSION
        {
            public static string Release
            {
                get { return RuntimeInformation.OSDescription; }
            }

            public static string Sdk
            {
                get { return Environment.Version.ToString(); }
            }
        }
    }

    /// <summary>
    /// The main thread's message queue. The host calls PrepareMainLooper on the thread it uses as
    /// the app's main thread and then runs RunPending between user actions; work posted from other
    /// threads (Handler.Post, Activity.RunOnUiThread) waits there until it is run.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        private static readonly Looper mainLooper = new Looper();
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        private Looper()
        {
        }

        public static Looper MainLooper
        {
            get { return mainLooper; }
        }

        /// <summary>
        /// The thread that runs the queue; null until PrepareMainLooper is called.
        /// </summary>
        public System.Threading.Thread Thread { get; private set; }

        public bool IsCurrentThread
        {
            get { return Thread == System.Threading.Thread.CurrentThread; }
        }

        /// <summary>
        /// Makes the calling thread the main thread.
        /// </summary>
        public static void PrepareMainLooper()
        {
            mainLooper.Thread = System.Threading.Thread.CurrentThread;
        }

        internal void Post(Action action)
        {
            queue.Add(action);
        }

        /// <summary>
        /// Runs the queued work, including work queued by what runs, and keeps taking new work as it
        /// arrives until millisecondsTimeout has passed (0: only what is there now). Returns how
        /// many actions ran.
        /// </summary>
        public int RunPending(int millisecondsTimeout = 0)
        {
            var deadline = Environment.TickCount64 + millisecondsTimeout;
            var count = 0;
            while (true)
            {
                var wait = (int)Math.Max(0, deadline - Environment.TickCount64);
                Action action;
                if (!queue.TryTake(out action, wait))
                {
                    return count;
                }

                AndroidEnvironment.RunCallback(action);
                count++;
            }
        }
    }

    public class Handler : Java.Lang.Object
    {
        private readonly Looper looper;

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        public bool Post(Action action)
        {
            looper.Post(action);
            return true;
        }
    }
}
