// Stand-in for Mono.Android: Android.Views.InputMethods (InputMethodManager and its flags).
using System;
using Android.OS;

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ShowFlags
    {
        Forced = 2
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0
    }

    /// <summary>
    /// The soft keyboard. The device has one, shown or hidden.
    /// </summary>
    public sealed class InputMethodManager : Java.Lang.Object
    {
        private static bool shown;

        internal InputMethodManager()
        {
        }

        public bool IsSoftInputShown
        {
            get { return shown; }
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
            shown = !shown;
        }

        /// <summary>
        /// Hides the keyboard for a view of a window; a view in no window (null token) hides
        /// nothing. Returns whether it was shown.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            if (windowToken == null || !shown)
            {
                return false;
            }

            shown = false;
            return true;
        }
    }
}
