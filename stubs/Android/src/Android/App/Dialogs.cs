// Stand-in for Mono.Android: Android.App dialogs (Dialog, AlertDialog and its Builder,
// ProgressDialog, DatePickerDialog).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace Android.App
{
    /// <summary>
    /// A dialog. Show prints it on standard output; it is showing until it is hidden, dismissed
    /// or cancelled, or its activity is destroyed. A host answers it with
    /// Dialog.Answer(buttonText), as a tap on that button.
    /// </summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private static readonly List<Dialog> showing = new List<Dialog>();

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Dialog(Context context)
        {
            Context = context;
        }

        /// <summary>
        /// The dialogs the user sees, front last: those of the activity in front and those of no
        /// activity. A dialog of an activity that another covers comes back with its activity.
        /// </summary>
        public static IList<Dialog> Showing
        {
            get
            {
                var top = ActivityStack.Top;
                lock (showing)
                {
                    return showing.Where(d => !(d.Context is Activity) || d.Context == top).ToArray();
                }
            }
        }

        /// <summary>
        /// Taps the button with that text (case ignored) on the frontmost showing dialog that has
        /// one. Returns false when none has.
        /// </summary>
        public static bool Answer(string buttonText)
        {
            var dialogs = Showing;
            for (var i = dialogs.Count - 1; i >= 0; i--)
            {
                var alertDialog = dialogs[i] as AlertDialog;
                if (alertDialog == null)
                {
                    continue;
                }

                var button = alertDialog.Buttons.FirstOrDefault(b => string.Equals(b.Text, buttonText, StringComparison.OrdinalIgnoreCase));
                if (button != null)
                {
                    button.PerformClick();
                    return true;
                }
            }

            return false;
        }

        public Context Context { get; private set; }

        /// <summary>
        /// Whether the Back key cancels the dialog.
        /// </summary>
        public bool Cancelable { get; private set; } = true;

        public bool IsShowing
        {
            get
            {
                lock (showing)
                {
                    return showing.Contains(this);
                }
            }
        }

        public virtual void Show()
        {
            lock (showing)
            {
                if (showing.Contains(this))
                {
                    return;
                }

                showing.Add(this);
            }

            Console.WriteLine(this);
        }

        public virtual void Hide()
        {
            lock (showing)
            {
                showing.Remove(this);
            }
        }

        public virtual void Dismiss()
        {
            lock (showing)
            {
                showing.Remove(this);
            }
        }

        public virtual void Cancel()
        {
            Dismiss();
        }

        public virtual void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        /// <summary>
        /// Takes away the dialogs of a destroyed activity.
        /// </summary>
        internal static void DismissAll(Context owner)
        {
            lock (showing)
            {
                showing.RemoveAll(d => d.Context == owner);
            }
        }

        public override string ToString()
        {
            return "[dialog]";
        }
    }

    /// <summary>
    /// A dialog with a title, a message and up to three buttons: positive (-1), negative (-2) and
    /// neutral (-3). A tap on a button calls its handler, then dismisses the dialog.
    /// </summary>
    public class AlertDialog : Dialog
    {
        private readonly SortedDictionary<int, Button> buttons = new SortedDictionary<int, Button>(Comparer<int>.Create((a, b) => b.CompareTo(a)));

        protected AlertDialog(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected AlertDialog(Context context)
            : base(context)
        {
        }

        public string Title { get; private set; }

        public string Message { get; private set; }

        /// <summary>
        /// Positive first, then negative, then neutral.
        /// </summary>
        public IList<Button> Buttons
        {
            get
            {
                lock (buttons)
                {
                    return buttons.Values.ToArray();
                }
            }
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        /// <summary>
        /// A new message on a showing dialog is printed again.
        /// </summary>
        public virtual void SetMessage(string message)
        {
            Message = message;
            if (IsShowing)
            {
                Console.WriteLine(this);
            }
        }

        public void SetButton(string text, IDialogInterfaceOnClickListener listener)
        {
            SetButton(-1, text, which => listener.OnClick(this, which));
        }

        public void SetButton2(string text, IDialogInterfaceOnClickListener listener)
        {
            SetButton(-2, text, which => listener.OnClick(this, which));
        }

        public void SetButton3(string text, IDialogInterfaceOnClickListener listener)
        {
            SetButton(-3, text, which => listener.OnClick(this, which));
        }

        internal void SetButton(int which, string text, Action<int> onClick)
        {
            var button = new Button(Context) { Text = text };
            button.Click += (sender, args) =>
            {
                onClick(which);
                Dismiss();
            };
            lock (buttons)
            {
                buttons[which] = button;
            }
        }

        public override string ToString()
        {
            var text = string.IsNullOrEmpty(Title) ? Message : Title + ": " + Message;
            return Describe("[dialog] " + text);
        }

        internal string Describe(string text)
        {
            return text + string.Concat(Buttons.Select(b => "  [" + b.Text + "]"));
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context context;
            private readonly SortedDictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons = new SortedDictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();
            private string title;
            private string message;

            public Builder(Context context)
            {
                this.context = context;
            }

            public virtual Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public virtual Builder SetMessage(string message)
            {
                this.message = message;
                return this;
            }

            public virtual Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons[-1] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
                return this;
            }

            public virtual Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons[-2] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler);
                return this;
            }

            /// <summary>
            /// A new dialog from what has been set; each call makes another.
            /// </summary>
            public virtual AlertDialog Create()
            {
                var dialog = new AlertDialog(context);
                dialog.SetTitle(title);
                dialog.SetMessage(message);
                foreach (var button in buttons)
                {
                    var handler = button.Value.Value;
                    dialog.SetButton(button.Key, button.Value.Key, which =>
                    {
                        if (handler != null)
                        {
                            handler(dialog, new DialogClickEventArgs(which));
                        }
                    });
                }

                return dialog;
            }

            public virtual AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    /// <summary>
    /// A dialog telling that something is going on; printed as "[progress] message".
    /// </summary>
    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Makes and shows a progress dialog that Back does not cancel.
        /// </summary>
        public static ProgressDialog Show(Context context, string title, string message)
        {
            var dialog = new ProgressDialog(context);
            dialog.SetTitle(title);
            dialog.SetMessage(message);
            dialog.SetCancelable(false);
            dialog.Show();
            return dialog;
        }

        public override string ToString()
        {
            return Describe("[progress] " + Message);
        }
    }

    /// <summary>
    /// A dialog to pick a date, opened on the date given (months 0-11); the host moves it with
    /// UpdateDate before answering. A tap on any of its buttons reports the date to the callback
    /// (the callback tells the buttons apart through OnClick's which), then dismisses it.
    /// </summary>
    public class DatePickerDialog : AlertDialog, IDialogInterfaceOnClickListener
    {
        private readonly EventHandler<DateSetEventArgs> dateSetHandler;
        private readonly IOnDateSetListener dateSetListener;

        protected DatePickerDialog(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : this(context, 0, callBack, year, monthOfYear, dayOfMonth)
        {
        }

        public DatePickerDialog(Context context, int theme, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : base(context)
        {
            dateSetHandler = callBack;
            Initialise(year, monthOfYear, dayOfMonth);
        }

        public DatePickerDialog(Context context, IOnDateSetListener callBack, int year, int monthOfYear, int dayOfMonth)
            : this(context, 0, callBack, year, monthOfYear, dayOfMonth)
        {
        }

        public DatePickerDialog(Context context, int theme, IOnDateSetListener callBack, int year, int monthOfYear, int dayOfMonth)
            : base(context)
        {
            dateSetListener = callBack;
            Initialise(year, monthOfYear, dayOfMonth);
        }

        public int Year { get; private set; }

        /// <summary>
        /// 0 for January.
        /// </summary>
        public int MonthOfYear { get; private set; }

        public int DayOfMonth { get; private set; }

        private void Initialise(int year, int monthOfYear, int dayOfMonth)
        {
            UpdateDate(year, monthOfYear, dayOfMonth);
            SetButton("Set", this);
            SetButton2("Cancel", this);
        }

        public void UpdateDate(int year, int monthOfYear, int dayOfMonth)
        {
            Year = year;
            MonthOfYear = monthOfYear;
            DayOfMonth = dayOfMonth;
        }

        public virtual void OnClick(IDialogInterface dialog, int which)
        {
            if (dateSetHandler != null)
            {
                dateSetHandler(this, new DateSetEventArgs(Year, MonthOfYear, DayOfMonth));
            }

            if (dateSetListener != null)
            {
                dateSetListener.OnDateSet(Year, MonthOfYear, DayOfMonth);
            }
        }

        public override string ToString()
        {
            return Describe(string.Format("[date] {0:D4}-{1:D2}-{2:D2}", Year, MonthOfYear + 1, DayOfMonth));
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; private set; }

            public int MonthOfYear { get; private set; }

            public int DayOfMonth { get; private set; }

            /// <summary>
            /// The picked day, with no time of day.
            /// </summary>
            public DateTime Date
            {
                get { return new DateTime(Year, MonthOfYear + 1, DayOfMonth); }
            }
        }

        public interface IOnDateSetListener : IJavaObject
        {
            void OnDateSet(int year, int monthOfYear, int dayOfMonth);
        }
    }
}
