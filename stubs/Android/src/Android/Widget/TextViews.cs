// Stand-in for Mono.Android: Android.Widget text views (TextView, EditText, AutoCompleteTextView).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private string text = string.Empty;
        private IInputFilter[] filters = new IInputFilter[0];

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public TextView(Context context)
            : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// Text put in passes through the input filters first (as a whole, into an empty field);
        /// a change raises TextChanged.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                var newText = Filter(value ?? string.Empty);
                if (newText == text)
                {
                    return;
                }

                var before = text.Length;
                text = newText;
                var handler = TextChanged;
                if (handler != null)
                {
                    handler(this, new TextChangedEventArgs(text, 0, before, text.Length));
                }
            }
        }

        public string Hint { get; set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// The colour the text is drawn in, as ARGB.
        /// </summary>
        public int CurrentTextColor { get; private set; }

        public virtual void SetTextColor(Color color)
        {
            CurrentTextColor = color.ToArgb();
        }

        /// <summary>
        /// Replaces all input filters.
        /// </summary>
        public virtual void SetFilters(IInputFilter[] filters)
        {
            this.filters = filters ?? new IInputFilter[0];
        }

        public virtual IInputFilter[] GetFilters()
        {
            return filters;
        }

        private string Filter(string source)
        {
            foreach (var filter in filters)
            {
                var replacement = filter.FilterFormatted(new Java.Lang.String(source), 0, source.Length, new SpannedString(string.Empty), 0, 0);
                if (replacement != null)
                {
                    source = replacement.ToString();
                }
            }

            return source;
        }
    }

    public class EditText : TextView
    {
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public EditText(Context context)
            : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }
    }

    /// <summary>
    /// A text field with a drop-down of its adapter's items. The host picks an item the way a
    /// finger does: ListSelection = position, then PerformCompletion().
    /// </summary>
    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context)
            : base(context)
        {
        }

        public IListAdapter Adapter { get; set; }

        /// <summary>
        /// The highlighted drop-down row; -1 for none.
        /// </summary>
        public int ListSelection { get; set; } = -1;

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        /// <summary>
        /// The adapter positions the drop-down lists: once a character is typed, those whose text,
        /// or a word of it, starts with the typed text (case ignored), as ArrayAdapter's filter does.
        /// </summary>
        public IList<int> DropDownPositions
        {
            get
            {
                var typed = " " + Text.ToLowerInvariant();
                return Adapter == null || Text.Length == 0 ? new int[0] :
                    Enumerable.Range(0, Adapter.Count).Where(i => (" " + Adapter.GetItem(i).ToString().ToLowerInvariant()).Contains(typed)).ToArray();
            }
        }

        /// <summary>
        /// Takes the highlighted row: its text goes into the field and the item-click handlers are
        /// called with its position. Does nothing while no row is highlighted.
        /// </summary>
        public void PerformCompletion()
        {
            var adapter = Adapter;
            var position = ListSelection;
            if (adapter == null || position < 0 || position >= adapter.Count)
            {
                return;
            }

            Text = adapter.GetItem(position).ToString();
            var itemClick = ItemClick;
            if (itemClick != null)
            {
                AndroidEnvironment.RunCallback(() => itemClick(this, new AdapterView.ItemClickEventArgs(null, this, position, adapter.GetItemId(position))));
            }
        }
    }
}
