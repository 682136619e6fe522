// Stand-in for Mono.Android: Android.Widget adapters (IAdapter, IListAdapter, BaseAdapter,
// ArrayAdapter).
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.Widget
{
    /// <summary>
    /// The items a list or drop-down shows.
    /// </summary>
    public interface IAdapter : IJavaObject
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public virtual long GetItemId(int position)
        {
            return position;
        }
    }

    /// <summary>
    /// Shows each item as its ToString() text.
    /// </summary>
    public abstract class ArrayAdapter : BaseAdapter
    {
        internal ArrayAdapter(Context context, int textViewResourceId)
        {
            Context = context;
            TextViewResourceId = textViewResourceId;
        }

        public Context Context { get; private set; }

        /// <summary>
        /// The layout each row is shown with.
        /// </summary>
        public int TextViewResourceId { get; private set; }

        public override Java.Lang.Object GetItem(int position)
        {
            return new Java.Lang.String(ItemText(position));
        }

        internal abstract string ItemText(int position);
    }

    /// <summary>
    /// Shows the given list itself (not a copy).
    /// </summary>
    public class ArrayAdapter<T> : ArrayAdapter
    {
        private readonly IList<T> objects;

        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
            : base(context, textViewResourceId)
        {
            this.objects = objects;
        }

        public override int Count
        {
            get { return objects.Count; }
        }

        public new T GetItem(int position)
        {
            return objects[position];
        }

        internal override string ItemText(int position)
        {
            var item = objects[position];
            return item == null ? string.Empty : item.ToString();
        }
    }
}
