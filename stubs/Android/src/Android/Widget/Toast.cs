// Stand-in for Mono.Android: Android.Widget.Toast and ToastLength.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    /// <summary>
    /// A short message. Show prints "[toast] text" on standard output and records the toast in
    /// Shown, oldest first, so a host or test can read what the user was told.
    /// </summary>
    public class Toast : Java.Lang.Object
    {
        private static readonly List<Toast> shown = new List<Toast>();

        public Toast(Context context)
        {
            Context = context;
        }

        public static IList<Toast> Shown
        {
            get
            {
                lock (shown)
                {
                    return shown.ToArray();
                }
            }
        }

        public Context Context { get; private set; }

        public string Text { get; private set; }

        public ToastLength Duration { get; set; }

        /// <summary>
        /// True once cancelled; a cancelled toast is taken off the screen.
        /// </summary>
        public bool IsCancelled { get; private set; }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(context) { Text = text, Duration = duration };
        }

        public virtual void Show()
        {
            lock (shown)
            {
                shown.Add(this);
            }

            Console.WriteLine("[toast] " + Text);
        }

        public virtual void Cancel()
        {
            IsCancelled = true;
        }
    }
}
