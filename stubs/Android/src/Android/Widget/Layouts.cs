// Stand-in for Mono.Android: Android.Widget layouts and lists (LinearLayout, RadioGroup,
// AbsoluteLayout, AdapterView, AbsListView, ListView).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
            : base(context)
        {
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Id of the checked radio button; -1 for none.
        /// </summary>
        public int CheckedRadioButtonId { get; private set; } = -1;

        /// <summary>
        /// This stub only records the id. Android also checks that button, unchecks the others and
        /// raises CheckedChange.
        /// </summary>
        public void Check(int id)
        {
            CheckedRadioButtonId = id;
        }
    }

    public class AbsoluteLayout : ViewGroup
    {
        protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public AbsoluteLayout(Context context)
            : base(context)
        {
        }

        public AbsoluteLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public AbsoluteLayout(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// The view shown in place of the list while it has no items.
        /// </summary>
        public View EmptyView { get; set; }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; private set; }

            public View View { get; private set; }

            public int Position { get; private set; }

            public long Id { get; private set; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context)
            : base(context)
        {
        }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context)
            : base(context)
        {
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context)
            : base(context)
        {
        }
    }
}
