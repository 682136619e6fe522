// Stand-in for Mono.Android: the device's activity back stack, which on a device the system keeps.
// A console host drives the app through it: Launch, Start, Back, Top.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    /// <summary>
    /// The started activities, bottom first. The one in front (Top) is resumed; the others are
    /// stopped. Starting one pauses the one in front, creates, starts and resumes the new one and
    /// then stops the old one (finishing it if it is NoHistory); finishing the one in front pauses
    /// it, restarts and resumes the one below, then stops and destroys it. Lifecycle calls run on
    /// the main thread (see Looper) and go through AndroidEnvironment.UnhandledExceptionRaiser.
    /// </summary>
    public static class ActivityStack
    {
        private static readonly List<Activity> activities = new List<Activity>();
        private static readonly List<Intent> externalIntents = new List<Intent>();
        private static bool settling;

        public static IList<Activity> Activities
        {
            get
            {
                lock (activities)
                {
                    return activities.ToArray();
                }
            }
        }

        /// <summary>
        /// The activity in front; null once the app has closed its last one.
        /// </summary>
        public static Activity Top
        {
            get
            {
                lock (activities)
                {
                    return activities.LastOrDefault(a => !a.IsFinishing);
                }
            }
        }

        /// <summary>
        /// Intents for no activity of the app (e.g. a link to open), which another app of the
        /// device would take, oldest first.
        /// </summary>
        public static IList<Intent> ExternalIntents
        {
            get
            {
                lock (externalIntents)
                {
                    return externalIntents.ToArray();
                }
            }
        }

        /// <summary>
        /// Starts the app's launcher activity (the one with [Activity(MainLauncher = true)]), as a
        /// tap on the app's icon does.
        /// </summary>
        public static Activity Launch(Assembly appAssembly)
        {
            var type = appAssembly.GetTypes().FirstOrDefault(t =>
                typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract &&
                t.GetCustomAttribute<ActivityAttribute>(false) != null &&
                t.GetCustomAttribute<ActivityAttribute>(false).MainLauncher);
            if (type == null)
            {
                throw new InvalidOperationException("No MainLauncher activity in " + appAssembly.GetName().Name);
            }

            Application.AppAssembly = appAssembly;
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = new Intent(Application.Context, type);
            Start(activity);
            return activity;
        }

        /// <summary>
        /// An intent for an activity class makes a new one of that class and starts it; any other
        /// intent is handed to the rest of the device: printed as "[intent] action data" and kept
        /// in ExternalIntents.
        /// </summary>
        public static void Start(Intent intent)
        {
            if (intent.ComponentType == null)
            {
                lock (externalIntents)
                {
                    externalIntents.Add(intent);
                }

                Console.WriteLine("[intent] " + intent);
                return;
            }

            var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
            activity.Intent = intent;
            Start(activity);
        }

        /// <summary>
        /// Puts an activity made by the caller in front and runs its lifecycle.
        /// </summary>
        public static void Start(Activity activity)
        {
            lock (activities)
            {
                activities.Add(activity);
            }

            Settle();
        }

        /// <summary>
        /// The Back key: cancels the dialog in front if it is cancelable (a dialog that is not
        /// keeps the key), else tells the activity in front (which by default finishes).
        /// </summary>
        public static void Back()
        {
            var dialog = Dialog.Showing.LastOrDefault();
            if (dialog != null)
            {
                if (dialog.Cancelable)
                {
                    dialog.Cancel();
                }

                return;
            }

            var top = Top;
            if (top != null)
            {
                AndroidEnvironment.RunCallback(top.OnBackPressed);
            }
        }

        /// <summary>
        /// Brings every activity to the state it should be in. Called again while it runs (an
        /// activity started or finished from a lifecycle call), it leaves the work to the running
        /// call; called off the main thread, it is queued on the main looper.
        /// </summary>
        internal static void Settle()
        {
            var looper = Looper.MainLooper;
            if (looper.Thread != null && !looper.IsCurrentThread)
            {
                new Handler(looper).Post(Settle);
                return;
            }

            if (settling)
            {
                return;
            }

            settling = true;
            try
            {
                while (Step())
                {
                }
            }
            finally
            {
                settling = false;
            }
        }

        /// <summary>
        /// Makes one lifecycle move; false when there is none left to make.
        /// </summary>
        private static bool Step()
        {
            Activity[] all;
            lock (activities)
            {
                all = activities.ToArray();
            }

            var top = all.LastOrDefault(a => !a.IsFinishing);

            foreach (var activity in all)
            {
                if (activity != top && activity.State == ActivityState.Resumed)
                {
                    Move(activity, ActivityState.Paused, activity.PerformPause);
                    return true;
                }
            }

            if (top != null)
            {
                switch (top.State)
                {
                    case ActivityState.Initial:
                        Move(top, ActivityState.Created, () => top.PerformCreate(null));
                        return true;
                    case ActivityState.Created:
                    case ActivityState.Stopped:
                        Move(top, ActivityState.Started, top.PerformStart);
                        return true;
                    case ActivityState.Started:
                    case ActivityState.Paused:
                        Move(top, ActivityState.Resumed, top.PerformResume);
                        return true;
                }
            }

            foreach (var activity in all)
            {
                if (activity != top && (activity.State == ActivityState.Started || activity.State == ActivityState.Paused))
                {
                    Move(activity, ActivityState.Stopped, activity.PerformStop);
                    return true;
                }
            }

            foreach (var activity in all)
            {
                if (activity != top && !activity.IsFinishing && activity.NoHistory &&
                    (activity.State == ActivityState.Created || activity.State == ActivityState.Stopped))
                {
                    activity.IsFinishing = true;
                    return true;
                }
            }

            foreach (var activity in all)
            {
                if (activity.IsFinishing)
                {
                    lock (activities)
                    {
                        activities.Remove(activity);
                    }

                    if (activity.State == ActivityState.Initial)
                    {
                        activity.State = ActivityState.Destroyed;
                    }
                    else
                    {
                        Move(activity, ActivityState.Destroyed, () =>
                        {
                            activity.PerformDestroy();
                            Dialog.DismissAll(activity);
                            activity.Dispose();
                        });
                    }

                    return true;
                }
            }

            return false;
        }

        private static void Move(Activity activity, ActivityState state, Action lifecycleCall)
        {
            activity.State = state;
            AndroidEnvironment.RunCallback(lifecycleCall);
        }
    }
}
