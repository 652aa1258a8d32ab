// Stand-in for Android.Widget's adapters and adapter views (BaseAdapter, ArrayAdapter, Filter, AdapterView, ListView,
// GridView, Spinner): rows are made by the adapter on request, picks raise ItemClick / ItemSelected.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : Android.Runtime.IJavaObject
    {
        int Count { get; }
        bool IsEmpty { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IFilterable
    {
        Filter Filter { get; }
    }

    /// <summary>
    /// Base of the app's list adapters; the views showing it ask it for rows when they need them, so a
    /// change needs no notice.
    /// </summary>
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public BaseAdapter()
        {
        }

        public BaseAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }

        public virtual bool IsEnabled(int position)
        {
            return true;
        }

        public virtual bool IsEmpty
        {
            get { return Count == 0; }
        }

        /// <summary>
        /// This is empty in this stub; Android notifies the adapter's registered observers, and the
        /// views showing it then redraw.
        /// </summary>
        public virtual void NotifyDataSetChanged()
        {
        }

    }

    /// <summary>
    /// Rows of the items' text in a text view of the given layout (or the one with the given id in it).
    /// </summary>
    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        readonly Context context;
        readonly int resource;
        readonly int textViewResourceId;
        int dropDownResource;
        internal readonly List<object> Items;

        public ArrayAdapter(Context context, int resource)
            : this(context, resource, 0, new List<object>())
        {
        }

        public ArrayAdapter(Context context, int resource, System.Collections.IList objects)
            : this(context, resource, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, System.Collections.IList objects)
        {
            this.context = context;
            this.resource = resource;
            this.textViewResourceId = textViewResourceId;
            dropDownResource = resource;
            Items = objects.Cast<object>().ToList();
        }

        public Context Context
        {
            get { return context; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        public virtual Filter Filter
        {
            // This is null in this stub; Android's ArrayAdapter returns a filter that keeps the
            // items whose text, or one of its words, starts with the constraint.
            get { return null; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            var item = Items[position];
            return item as Java.Lang.Object ?? new Java.Lang.String(Convert.ToString(item));
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// The position of the item (compared as text for strings); -1 if absent.
        /// </summary>
        public int GetPosition(Java.Lang.Object item)
        {
            var text = item == null ? null : item.ToString();
            return Items.FindIndex(i => Equals(i, item) || (i is string && (string)i == text));
        }

        public void SetDropDownViewResource(int resource)
        {
            dropDownResource = resource;
        }

        public void Add(Java.Lang.Object item)
        {
            Items.Add(item);
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return MakeView(position, convertView, parent, resource);
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return MakeView(position, convertView, parent, dropDownResource);
        }

        View MakeView(int position, View convertView, ViewGroup parent, int layout)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(layout, parent, false);
            // If no TextView is found, even after the Text1 fallback that Android lacks, the row
            // comes back with its text unset; Android throws IllegalStateException when the layout
            // or the given id is not a TextView.
            var text = textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView>(textViewResourceId);
            if (text == null)
            {
                text = view.FindViewById<TextView>(Android.Resource.Id.Text1);
            }
            if (text != null)
            {
                text.Text = Convert.ToString(GetItem(position));
            }
            return view;
        }
    }

    /// <summary>
    /// An array adapter of typed items.
    /// </summary>
    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource)
            : base(context, resource)
        {
        }

        public ArrayAdapter(Context context, int resource, IList<T> objects)
            : base(context, resource, 0, (System.Collections.IList)(objects as System.Collections.IList ?? objects.ToList()))
        {
        }

        public ArrayAdapter(Context context, int resource, T[] objects)
            : base(context, resource, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects)
            : base(context, resource, textViewResourceId, (System.Collections.IList)(objects as System.Collections.IList ?? objects.ToList()))
        {
        }

        public new T GetItem(int position)
        {
            return (T)Items[position];
        }

        public void Add(T item)
        {
            Items.Add(item);
            NotifyDataSetChanged();
        }

        public void AddAll(ICollection<T> collection)
        {
            foreach (var item in collection)
            {
                Items.Add(item);
            }
            NotifyDataSetChanged();
        }

        public int GetPosition(T item)
        {
            return Items.IndexOf(item);
        }
    }

    /// <summary>
    /// Filters an adapter's items for a constraint: PerformFiltering then PublishResults, on the UI thread.
    /// </summary>
    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);

        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);

        /// <summary>
        /// Both steps run at once on the caller's thread; Android runs PerformFiltering on a worker
        /// thread and PublishResults later on the UI thread.
        /// </summary>
        public void InvokeFilter(string constraint)
        {
            var text = constraint == null ? null : new Java.Lang.String(constraint);
            PublishResults(text, PerformFiltering(text));
        }

        public void InvokeFilter(Java.Lang.ICharSequence constraint)
        {
            PublishResults(constraint, PerformFiltering(constraint));
        }
    }

    public class FilterResults : Java.Lang.Object
    {
        public int Count { get; set; }

        public Java.Lang.Object Values { get; set; }
    }

    /// <summary>
    /// A view showing an adapter's rows; the host picks a row with PerformItemClick.
    /// </summary>
    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        protected AdapterView(Context context)
            : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public event EventHandler<NothingSelectedEventArgs> NothingSelected;

        /// <summary>The adapter of the view, whatever its kind.</summary>
        public abstract IAdapter RawAdapter { get; }

        public int Count
        {
            get { return RawAdapter == null ? 0 : RawAdapter.Count; }
        }

        /// <summary>
        /// The row view of a position, made by the adapter.
        /// </summary>
        public View GetRowView(int position)
        {
            return RawAdapter.GetView(position, null, this);
        }

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null)
            {
                return false;
            }
            // A null view is replaced here by a new row from the adapter; Android passes on the
            // view it is given.
            ItemClick(this, new ItemClickEventArgs(this, view ?? GetRowView(position), position, id));
            return true;
        }

        public bool PerformItemLongClick(View view, int position, long id)
        {
            if (ItemLongClick == null)
            {
                return false;
            }
            var args = new ItemLongClickEventArgs(true, this, view ?? GetRowView(position), position, id);
            ItemLongClick(this, args);
            return args.Handled;
        }

        internal void RaiseItemSelected(int position)
        {
            if (position == InvalidPosition)
            {
                NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
            }
            else if (RawAdapter != null && position < RawAdapter.Count)
            {
                // The view argument is always null here; Android passes the view of the selected
                // row.
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, RawAdapter.GetItemId(position)));
            }
        }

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

        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id)
            {
                Handled = handled;
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public bool Handled { get; set; }
            public AdapterView Parent { get; private set; }
            public View View { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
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

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent)
            {
                Parent = parent;
            }

            public AdapterView Parent { get; private set; }
        }
    }

    /// <summary>
    /// A scrolling list of an adapter's rows.
    /// </summary>
    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context)
            : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public virtual IListAdapter Adapter { get; set; }

        public override IAdapter RawAdapter
        {
            get { return Adapter; }
        }

        public ChoiceMode ChoiceMode { get; set; }

        /// <summary>
        /// This does nothing in this stub; Android positions the list at that row.
        /// </summary>
        public void SetSelection(int position)
        {
        }

        /// <summary>
        /// This does nothing in this stub; Android scrolls smoothly until that position is visible.
        /// </summary>
        public void SmoothScrollToPosition(int position)
        {
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }
        }
    }

    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2,
    }

    public class ListView : AbsListView
    {
        public ListView(Context context)
            : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        /// <summary>
        /// defStyleAttr is ignored here; Android reads default attributes from that style.
        /// </summary>
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs)
        {
        }

        public int DividerHeight { get; set; }

    }

    public class GridView : AbsListView
    {
        public GridView(Context context)
            : base(context)
        {
        }

        public GridView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public GridView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs)
        {
        }

        public int NumColumns { get; set; } = 1;

        public int ColumnWidth { get; set; }

    }

    /// <summary>
    /// A drop-down of an adapter's rows; the selected position is kept and a change raises ItemSelected
    /// (queued, as a device does after layout).
    /// </summary>
    public class Spinner : AdapterView
    {
        ISpinnerAdapter adapter;
        int selectedPosition = InvalidPosition;
        int reportedPosition = InvalidPosition;

        public Spinner(Context context)
            : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        /// <summary>
        /// defStyleAttr is ignored here, as in the other views of this stub.
        /// </summary>
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs)
        {
        }

        public ISpinnerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                selectedPosition = value != null && value.Count > 0 ? 0 : InvalidPosition;
                reportedPosition = InvalidPosition;
                new Android.OS.Handler().Post(ReportSelection);
            }
        }

        public override IAdapter RawAdapter
        {
            get { return adapter; }
        }

        public string Prompt { get; set; }

        public int DropDownWidth { get; set; }

        public int SelectedItemPosition
        {
            get { return selectedPosition; }
        }

        public Java.Lang.Object SelectedItem
        {
            get { return selectedPosition < 0 || adapter == null ? null : adapter.GetItem(selectedPosition); }
        }

        public void SetSelection(int position)
        {
            if (position != selectedPosition)
            {
                selectedPosition = position;
                new Android.OS.Handler().Post(ReportSelection);
            }
        }

        /// <summary>
        /// At layout: an invalid selection of an adapter with rows becomes row 0; ItemSelected once for the
        /// selection it finds, when that differs from the one last reported.
        /// </summary>
        void ReportSelection()
        {
            if (adapter != null && adapter.Count > 0 && (selectedPosition < 0 || selectedPosition >= adapter.Count))
            {
                selectedPosition = 0;
            }
            if (selectedPosition != reportedPosition)
            {
                reportedPosition = selectedPosition;
                RaiseItemSelected(selectedPosition);
            }
        }

        public void SetSelection(int position, bool animate)
        {
            SetSelection(position);
        }

        /// <summary>
        /// The host picking a row: selects it and raises ItemSelected at once, when it is another row.
        /// </summary>
        public void Select(int position)
        {
            if (position != selectedPosition)
            {
                selectedPosition = reportedPosition = position;
                RaiseItemSelected(position);
            }
        }
    }
}
