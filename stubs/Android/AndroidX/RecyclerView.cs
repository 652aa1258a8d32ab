// Stand-in for AndroidX.RecyclerView.Widget (RecyclerView with its Adapter, ViewHolder and LayoutManager,
// LinearLayoutManager, ItemTouchHelper) and AndroidX.ViewPager.Widget (ViewPager, PagerAdapter): rows and pages made on request.
using System;
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    /// <summary>
    /// A list of an adapter's rows; GetRowView makes (creates and binds) the holder of a position on request.
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        LayoutManager layoutManager;

        public RecyclerView(Context context)
            : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs)
        {
        }

        public bool HasFixedSize { get; set; }

        public Adapter GetAdapter()
        {
            return adapter;
        }

        public void SetAdapter(Adapter adapter)
        {
            this.adapter = adapter;
        }

        public LayoutManager GetLayoutManager()
        {
            return layoutManager;
        }

        public void SetLayoutManager(LayoutManager layout)
        {
            layoutManager = layout;
        }

        /// <summary>
        /// Empty here, like SmoothScrollToPosition and the layout managers' scroll methods: nothing
        /// is moved or laid out, whereas RecyclerView scrolls the position into view.
        /// </summary>
        public void ScrollToPosition(int position)
        {
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        /// <summary>
        /// The holder of a row: created for its view type and bound to the position.
        /// </summary>
        public ViewHolder GetRowHolder(int position)
        {
            int viewType = adapter.GetItemViewType(position);
            var holder = adapter.OnCreateViewHolder(this, viewType);
            holder.ItemViewType = viewType;
            holder.Position = position;
            adapter.OnBindViewHolder(holder, position);
            return holder;
        }

        public abstract class Adapter : Java.Lang.Object
        {
            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position)
            {
                return 0;
            }

            public virtual long GetItemId(int position)
            {
                return -1;
            }

            /// <summary>
            /// These notifications do nothing here; in RecyclerView they make the list rebind or
            /// animate the changed rows, while here a row shows new data only when GetRowHolder is
            /// called for it again.
            /// </summary>
            public void NotifyDataSetChanged() { }
            public void NotifyItemChanged(int position) { }
            public void NotifyItemInserted(int position) { }
            public void NotifyItemRemoved(int position) { }
            public void NotifyItemMoved(int fromPosition, int toPosition) { }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; private set; }

            internal int Position { get; set; } = -1;

            public int ItemViewType { get; internal set; }

            public int AdapterPosition
            {
                get { return Position; }
            }

        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            public virtual void ScrollToPosition(int position)
            {
            }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            // reverseLayout is ignored here, so rows are never laid out from the end as
            // LinearLayoutManager does when it is true.
            Orientation = orientation;
        }

        public int Orientation { get; set; } = Vertical;

        public void ScrollToPositionWithOffset(int position, int offset)
        {
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    /// <summary>
    /// Pages for a view pager.
    /// </summary>
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            throw new NotSupportedException("InstantiateItem");
        }

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object item)
        {
        }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return null;
        }

        public string GetPageTitle(int position)
        {
            var title = GetPageTitleFormatted(position);
            return title == null ? null : title.ToString();
        }

        /// <summary>
        /// Empty here: pages already made stay as they are until the current item, the offscreen
        /// limit or the adapter changes, whereas ViewPager re-reads the count and the item
        /// positions at once.
        /// </summary>
        public void NotifyDataSetChanged()
        {
        }
    }

    /// <summary>
    /// Shows one page of its adapter at a time; the pages within OffscreenPageLimit of the current one are
    /// kept instantiated (made when they come in reach, destroyed when they leave it). A change of page
    /// raises PageSelected.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        public const int ScrollStateSettling = 2;

        readonly System.Collections.Generic.Dictionary<int, Java.Lang.Object> pages = new System.Collections.Generic.Dictionary<int, Java.Lang.Object>();
        PagerAdapter adapter;
        int currentItem;
        int offscreenPageLimit = 1;
        bool laidOut;

        public ViewPager(Context context)
            : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;

        public int OffscreenPageLimit
        {
            get { return offscreenPageLimit; }
            set
            {
                offscreenPageLimit = Math.Max(1, value);
                Populate();
            }
        }

        public PagerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                foreach (var page in pages)
                {
                    adapter.DestroyItem(this, page.Key, page.Value);
                }
                pages.Clear();
                adapter = value;
                currentItem = 0;
                if (!laidOut)
                {
                    // As on a device, the first pages are made at the first layout, after the page's OnCreate and OnResume.
                    Post(() =>
                    {
                        laidOut = true;
                        Populate();
                    });
                }
                Populate();
            }
        }

        public int CurrentItem
        {
            get { return currentItem; }
            set { SetCurrentItem(value, true); }
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            // Out-of-range items are ignored here, while ViewPager clamps them to the first or
            // last page; smoothScroll is ignored too, so the settling and idle states are always
            // reported, where ViewPager reports them only for a smooth scroll.
            if (adapter == null || item < 0 || item >= adapter.Count || item == currentItem)
            {
                return;
            }
            PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(ScrollStateSettling));
            currentItem = item;
            Populate();
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(ScrollStateIdle));
        }

        /// <summary>
        /// Whether a child view is the page shown now; the other pages are kept off screen.
        /// </summary>
        public bool IsShownPage(View child)
        {
            Java.Lang.Object page;
            if (!pages.TryGetValue(currentItem, out page))
            {
                return false;
            }
            var fragment = page as AndroidX.Fragment.App.Fragment;
            return fragment != null ? fragment.View == child : page == child;
        }

        void Populate()
        {
            if (adapter == null || !laidOut)
            {
                return;
            }
            foreach (var position in new System.Collections.Generic.List<int>(pages.Keys))
            {
                if (Math.Abs(position - currentItem) > offscreenPageLimit || position >= adapter.Count)
                {
                    adapter.DestroyItem(this, position, pages[position]);
                    pages.Remove(position);
                }
            }
            for (int position = Math.Max(0, currentItem - offscreenPageLimit); position < adapter.Count && position <= currentItem + offscreenPageLimit; position++)
            {
                if (!pages.ContainsKey(position))
                {
                    pages[position] = adapter.InstantiateItem(this, position);
                }
            }
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; private set; }
        }

        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state)
            {
                State = state;
            }

            public int State { get; private set; }
        }
    }
}
