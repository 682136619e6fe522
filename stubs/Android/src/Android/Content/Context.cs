// Stand-in for Mono.Android: Android.Content (Context, ContextWrapper, Intent, IntentFilter,
// BroadcastReceiver, dialog interfaces).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.Runtime;
using Android.Views.InputMethods;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";

        private static readonly Resources resources = new Resources();

        /// <summary>
        /// Receivers registered on any context, with their filters; the device has one list.
        /// </summary>
        private static readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> receivers = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();

        public virtual Context ApplicationContext
        {
            get { return Application.Context; }
        }

        /// <summary>
        /// The app's package is the assembly that holds its activities.
        /// </summary>
        public virtual string PackageName
        {
            get { return Application.AppAssembly == null ? null : Application.AppAssembly.GetName().Name; }
        }

        public virtual PackageManager PackageManager
        {
            get { return new PackageManager(); }
        }

        public virtual Resources Resources
        {
            get { return resources; }
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService:
                    return new InputMethodManager();
                case ConnectivityService:
                    return new ConnectivityManager();
            }

            return null;
        }

        /// <summary>
        /// Returns null: no broadcast is kept for late receivers.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (receivers)
            {
                receivers.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(receiver, filter));
            }

            return null;
        }

        /// <summary>
        /// Delivers the intent to every registered receiver whose filter has its action.
        /// </summary>
        public virtual void SendBroadcast(Intent intent)
        {
            KeyValuePair<BroadcastReceiver, IntentFilter>[] registered;
            lock (receivers)
            {
                registered = receivers.ToArray();
            }

            foreach (var entry in registered)
            {
                if (entry.Value.HasAction(intent.Action))
                {
                    AndroidEnvironment.RunCallback(() => entry.Key.OnReceive(this, intent));
                }
            }
        }

        public virtual void StartActivity(Intent intent)
        {
            ActivityStack.Start(intent);
        }
    }

    public class ContextWrapper : Context
    {
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        private readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// An intent for one of the app's own components (an activity class).
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; private set; }

        public Android.Net.Uri Data { get; private set; }

        public Type ComponentType { get; private set; }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            string value;
            return extras.TryGetValue(name, out value) ? value : null;
        }

        public override string ToString()
        {
            return ComponentType != null ? ComponentType.Name : Action + " " + Data;
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        private readonly string action;

        public IntentFilter(string action)
        {
            this.action = action;
        }

        public bool HasAction(string action)
        {
            return this.action == action;
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver()
        {
        }

        public abstract void OnReceive(Context context, Intent intent);
    }

    /// <summary>
    /// Manifest entry for a receiver; the stand-in reads nothing from it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
    }

    public interface IDialogInterface : IJavaObject
    {
    }

    public interface IDialogInterfaceOnClickListener : IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        /// <summary>
        /// The button: -1 positive, -2 negative, -3 neutral.
        /// </summary>
        public int Which { get; private set; }
    }
}
