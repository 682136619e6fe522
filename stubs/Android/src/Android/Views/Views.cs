// Stand-in for Mono.Android: Android.Views (View, ViewGroup, Window, ContextThemeWrapper, menus,
// ViewStates).
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Gone = 8
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }

        Java.Lang.ICharSequence TitleCondensedFormatted { get; }

        IMenuItem SetTitle(string title);

        IMenuItem SetTitleCondensed(string title);
    }

    public interface IMenu : IJavaObject
    {
        int Size();

        IMenuItem GetItem(int index);
    }

    public class MenuInflater : Java.Lang.Object
    {
        internal MenuInflater()
        {
        }

        /// <summary>
        /// Adds the items of a menu resource. No menu resources come with the stand-in, so the
        /// menu is left as it is.
        /// </summary>
        public virtual void Inflate(int menuRes, IMenu menu)
        {
        }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
        /// <summary>
        /// The style resource applied to this context; 0 for the default.
        /// </summary>
        public int ThemeResId { get; private set; }

        public virtual void SetTheme(int resid)
        {
            ThemeResId = resid;
        }
    }

    public class View : Java.Lang.Object
    {
        private bool enabled = true;

        protected View(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs)
            : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyle)
            : this(context)
        {
        }

        public Context Context { get; private set; }

        /// <summary>
        /// The layout id the view was found under; 0 for one made in code.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// The window of the activity whose layout holds the view; null for one made in code.
        /// </summary>
        internal Window Window { get; set; }

        public Resources Resources
        {
            get { return (Context ?? Application.Context).Resources; }
        }

        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public bool Clickable { get; set; }

        public IBinder WindowToken
        {
            get { return Window == null ? null : Window.Token; }
        }

        public Drawable Background { get; private set; }

        public virtual void SetBackgroundResource(int resid)
        {
            Background = resid == 0 ? null : Resources.GetDrawable(resid);
        }

        public event EventHandler Click;

        /// <summary>
        /// What a tap does: calls the click handlers. Returns whether there were any.
        /// </summary>
        public virtual bool PerformClick()
        {
            var click = Click;
            if (click == null)
            {
                return false;
            }

            AndroidEnvironment.RunCallback(() => click(this, EventArgs.Empty));
            return true;
        }
    }

    public abstract class ViewGroup : View
    {
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected ViewGroup(Context context)
            : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }
    }

    /// <summary>
    /// An activity's window: its views are the activity's.
    /// </summary>
    public class Window : Java.Lang.Object
    {
        private readonly Activity activity;

        internal Window(Activity activity)
        {
            this.activity = activity;
            Token = new Binder();
        }

        internal IBinder Token { get; private set; }

        public virtual View FindViewById(int id)
        {
            return activity.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return activity.FindViewById<T>(id);
        }
    }
}
