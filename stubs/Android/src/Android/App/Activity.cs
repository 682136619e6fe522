// Stand-in for Mono.Android: Android.App.Activity, ActivityAttribute and Application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// Manifest entry of an activity. The stand-in reads MainLauncher (ActivityStack.Launch) and
    /// NoHistory (an activity left for another is finished).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool NoHistory { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }
    }

    /// <summary>
    /// The app as a whole; one per process.
    /// </summary>
    public class Application : ContextWrapper
    {
        private static readonly Application context = new Application();

        public static Context Context
        {
            get { return context; }
        }

        /// <summary>
        /// The assembly of the app's activities: ActivityStack.Launch sets it, else the first
        /// activity made does.
        /// </summary>
        internal static Assembly AppAssembly { get; set; }
    }

    internal enum ActivityState
    {
        Initial,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed
    }

    /// <summary>
    /// A screen. Its lifecycle is run by ActivityStack, as the system runs it on a device.
    /// FindViewById gives the widget of the content layout with that id: the layout files are not
    /// read, so each widget is made, of the type asked for, the first time its id is looked up and
    /// kept until SetContentView is called again, so what is set on it stays.
    /// </summary>
    public class Activity : ContextThemeWrapper
    {
        private readonly Dictionary<int, View> views = new Dictionary<int, View>();
        private readonly Dictionary<int, Dialog> managedDialogs = new Dictionary<int, Dialog>();
        private Window window;

        public Activity()
        {
            if (Application.AppAssembly == null)
            {
                Application.AppAssembly = GetType().Assembly;
            }
        }

        internal ActivityState State { get; set; }

        internal bool NoHistory
        {
            get
            {
                var attribute = GetType().GetCustomAttribute<ActivityAttribute>(false);
                return attribute != null && attribute.NoHistory;
            }
        }

        /// <summary>
        /// The intent the activity was started with.
        /// </summary>
        public Intent Intent { get; set; }

        public string Title { get; set; }

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed
        {
            get { return State == ActivityState.Destroyed; }
        }

        /// <summary>
        /// The layout resource given to SetContentView; 0 before.
        /// </summary>
        public int ContentViewId { get; private set; }

        public MenuInflater MenuInflater
        {
            get { return new MenuInflater(); }
        }

        public virtual Window Window
        {
            get { return window ?? (window = new Window(this)); }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        internal void PerformStart()
        {
            OnStart();
        }

        internal void PerformResume()
        {
            OnResume();
        }

        internal void PerformPause()
        {
            OnPause();
        }

        internal void PerformStop()
        {
            OnStop();
        }

        internal void PerformDestroy()
        {
            OnDestroy();
        }

        /// <summary>
        /// Closes the activity: it is paused, stopped and destroyed, and the one below comes back.
        /// </summary>
        public virtual void Finish()
        {
            IsFinishing = true;
            ActivityStack.Settle();
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        public virtual void SetContentView(int layoutResID)
        {
            ContentViewId = layoutResID;
            lock (views)
            {
                views.Clear();
            }
        }

        /// <summary>
        /// The widgets of the content layout looked up so far.
        /// </summary>
        public IList<View> Widgets
        {
            get
            {
                lock (views)
                {
                    return views.Values.ToArray();
                }
            }
        }

        public virtual View FindViewById(int id)
        {
            return FindViewById<View>(id);
        }

        /// <summary>
        /// Throws InvalidCastException when the id's widget was first asked for as a type that is
        /// not a T (a base type of T is replaced by a new T, the layout holding the more specific
        /// widget).
        /// </summary>
        public T FindViewById<T>(int id) where T : View
        {
            lock (views)
            {
                View view;
                if (views.TryGetValue(id, out view))
                {
                    var found = view as T;
                    if (found != null)
                    {
                        return found;
                    }

                    if (!view.GetType().IsAssignableFrom(typeof(T)))
                    {
                        throw new InvalidCastException("View " + id + " is a " + view.GetType().Name + ", not a " + typeof(T).Name);
                    }
                }

                var created = (T)Activator.CreateInstance(typeof(T), this);
                created.Id = id;
                created.Window = Window;
                views[id] = created;
                return created;
            }
        }

        /// <summary>
        /// Runs the action now on the main thread (or where no main thread is set), else queues it
        /// on the main looper.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            var looper = Looper.MainLooper;
            if (looper.Thread == null || looper.IsCurrentThread)
            {
                action();
            }
            else
            {
                new Handler(looper).Post(action);
            }
        }

        /// <summary>
        /// Shows the activity's dialog for the id, made by OnCreateDialog the first time and kept
        /// for later calls.
        /// </summary>
        public void ShowDialog(int id)
        {
            Dialog dialog;
            if (!managedDialogs.TryGetValue(id, out dialog))
            {
                dialog = OnCreateDialog(id);
                if (dialog == null)
                {
                    throw new ArgumentException("No dialog for id " + id);
                }

                managedDialogs[id] = dialog;
            }

            dialog.Show();
        }

        protected virtual Dialog OnCreateDialog(int id)
        {
            return null;
        }
    }
}
