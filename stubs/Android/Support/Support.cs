// Stand-in for the Android Support libraries (Android.Support.V4, V7, Design, Media): each class is the AndroidX class it
// became (derived from it), so the app can hand one to the other.
using System;
using Android.Content;
using Android.StandIn;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
    public class Fragment : AndroidX.Fragment.App.Fragment
    {
        public new FragmentActivity Activity
        {
            get { return (FragmentActivity)base.Activity; }
        }
    }

    public class DialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public new FragmentActivity Activity
        {
            get { return (FragmentActivity)base.Activity; }
        }

        public new FragmentManager FragmentManager
        {
            get { return (FragmentManager)base.FragmentManager; }
        }
    }

    public class FragmentManager : AndroidX.Fragment.App.FragmentManager
    {
        internal FragmentManager(AndroidX.Fragment.App.FragmentActivity activity)
            : base(activity)
        {
        }
    }

    public class FragmentActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        public new FragmentManager SupportFragmentManager
        {
            get { return (FragmentManager)base.SupportFragmentManager; }
        }

        internal override AndroidX.Fragment.App.FragmentManager NewFragmentManager()
        {
            return new FragmentManager(this);
        }
    }

    /// <summary>
    /// Pages of support fragments for a view pager.
    /// </summary>
    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        readonly FragmentManager manager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            // Unlike the public adapter, which first looks up a fragment already added under this
            // tag and reattaches it, this stub asks GetItem for a new fragment every time a page
            // is instantiated.
            var fragment = GetItem(position);
            fragment.Attach(manager, container, "android:switcher:" + container.Id + ":" + position);
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object item)
        {
            ((AndroidX.Fragment.App.Fragment)item).Detach();
        }
    }

    public class ActivityCompat : AndroidX.Core.App.ActivityCompat
    {
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : AndroidX.Core.Content.ContextCompat
    {
    }

    /// <summary>
    /// Gives a file's uri to share (here the file uri itself).
    /// </summary>
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            return Android.Net.Uri.FromFile(file);
        }
    }
}

namespace Android.Support.V4.View
{
    public class ViewPager : AndroidX.ViewPager.Widget.ViewPager
    {
        public ViewPager(Context context)
            : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        internal override Android.Views.Menu NewMenu()
        {
            return new Android.Support.V7.View.Menu.MenuBuilder(this);
        }
    }
}

namespace Android.Support.V7.View.Menu
{
    /// <summary>
    /// The menu of an app-compat page or popup.
    /// </summary>
    public class MenuBuilder : Android.Views.Menu
    {
        public MenuBuilder(Context context)
            : base(context)
        {
        }

        internal Action<IMenuItem> Picked { get; set; }

        internal override Android.Views.MenuItem NewItem(int groupId, int itemId)
        {
            return new MenuItemImpl(this, groupId, itemId);
        }
    }

    public class MenuItemImpl : Android.Views.MenuItem
    {
        internal MenuItemImpl(MenuBuilder menu, int groupId, int itemId)
            : base(menu, groupId, itemId)
        {
        }
    }

    /// <summary>
    /// Shows a popup's menu (with icons) at its anchor.
    /// </summary>
    public class MenuPopupHelper : Java.Lang.Object
    {
        readonly Context context;
        readonly MenuBuilder menu;

        public MenuPopupHelper(Context context, MenuBuilder menu, Android.Views.View anchorView)
        {
            this.context = context;
            this.menu = menu;
        }

        public void Show()
        {
            // The anchor view given to the constructor is not kept, so the popup is not placed at
            // it as the public helper places it.
            new MenuWindow(context, menu, menu.Picked).Show();
        }
    }
}

namespace Android.Support.V7.Widget
{
    /// <summary>
    /// A menu popped up at a view: Show puts it on the window stack, picking an item raises MenuItemClick.
    /// </summary>
    public class PopupMenu : Java.Lang.Object
    {
        readonly Context context;
        readonly Android.Support.V7.View.Menu.MenuBuilder menu;
        MenuWindow window;

        /// <summary>
        /// The anchor is ignored here; the public PopupMenu shows its menu next to it.
        /// </summary>
        public PopupMenu(Context context, Android.Views.View anchor)
        {
            this.context = context;
            menu = new Android.Support.V7.View.Menu.MenuBuilder(context);
            menu.Picked = item => MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(true, item));
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public IMenu Menu
        {
            get { return menu; }
        }

        public void Inflate(int menuRes)
        {
            new MenuInflater(context).Inflate(menuRes, menu);
        }

        public void Show()
        {
            window = new MenuWindow(context, menu, menu.Picked);
            window.Show();
        }

        public void Dismiss()
        {
            window?.Dismiss();
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public IMenuItem Item { get; private set; }
        }
    }

    public class Toolbar : AndroidX.AppCompat.Widget.Toolbar
    {
        public Toolbar(Context context)
            : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }

    public class RecyclerView : AndroidX.RecyclerView.Widget.RecyclerView
    {
        public RecyclerView(Context context)
            : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        /// <summary>The touch helper attached to the list, which drags its rows.</summary>
        public Helper.ItemTouchHelper ItemTouchHelper { get; internal set; }
    }

    public class LinearLayoutManager : AndroidX.RecyclerView.Widget.LinearLayoutManager
    {
        public LinearLayoutManager(Context context)
            : base(context)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
            : base(context, orientation, reverseLayout)
        {
        }
    }
}

namespace Android.Support.V7.Widget.Helper
{
    /// <summary>
    /// Drag and swipe of a recycler view's rows; the host moves a row with Move.
    /// </summary>
    public class ItemTouchHelper : Java.Lang.Object
    {
        public const int Up = 1;
        public const int Down = 2;
        public const int Left = 4;
        public const int Right = 8;
        public const int Start = 16;
        public const int End = 32;
        public const int ActionStateIdle = 0;
        public const int ActionStateDrag = 2;

        readonly Callback callback;
        Android.Support.V7.Widget.RecyclerView recyclerView;

        public ItemTouchHelper(Callback callback)
        {
            this.callback = callback;
        }

        public void AttachToRecyclerView(Android.Support.V7.Widget.RecyclerView recyclerView)
        {
            this.recyclerView = recyclerView;
            if (recyclerView != null)
            {
                recyclerView.ItemTouchHelper = this;
            }
        }

        /// <summary>
        /// Drags a row from one position to another, as a long press and drag does.
        /// </summary>
        public void Move(int from, int to)
        {
            // The public ItemTouchHelper has no Move; here the movement flags and
            // IsLongPressDragEnabled are not consulted, and the holder's position advances
            // whatever OnMove returns.
            var holder = recyclerView.GetRowHolder(from);
            callback.OnSelectedChanged(holder, ActionStateDrag);
            var step = from < to ? 1 : -1;
            for (int position = from; position != to; position += step)
            {
                var target = recyclerView.GetRowHolder(position + step);
                callback.OnMove(recyclerView, holder, target);
                holder.Position = position + step;
            }
            callback.OnSelectedChanged(null, ActionStateIdle);
            callback.ClearView(recyclerView, holder);
        }

        public abstract class Callback : Java.Lang.Object
        {
            public static int MakeMovementFlags(int dragFlags, int swipeFlags)
            {
                // The public MakeMovementFlags also sets the idle byte (the lowest eight bits) to
                // swipeFlags | dragFlags; this stub leaves it zero, so drag Up|Down with no swipe
                // gives 0x30000 here and 0x30003 there.
                return (swipeFlags << 8) | (dragFlags << 16);
            }

            public abstract int GetMovementFlags(Android.Support.V7.Widget.RecyclerView recyclerView, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder);

            public abstract bool OnMove(Android.Support.V7.Widget.RecyclerView recyclerView, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder target);

            public abstract void OnSwiped(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder, int direction);

            public virtual bool IsLongPressDragEnabled
            {
                get { return true; }
            }

            public virtual bool IsItemViewSwipeEnabled
            {
                get { return true; }
            }

            public virtual void OnSelectedChanged(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder, int actionState)
            {
            }

            public virtual void ClearView(Android.Support.V7.Widget.RecyclerView recyclerView, AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder)
            {
            }
        }
    }
}

namespace Android.Support.Design.Internal
{
    /// <summary>
    /// The view of one item of a bottom navigation bar (it takes extra views such as a badge).
    /// </summary>
    public class BottomNavigationItemView : Android.Widget.FrameLayout
    {
        public BottomNavigationItemView(Context context)
            : base(context)
        {
        }
    }
}

namespace Android.Support.Design.Widget
{
    /// <summary>
    /// A bar of the items of its menu (app:menu in the layout); selecting one raises NavigationItemSelected.
    /// </summary>
    public class BottomNavigationView : Android.Widget.FrameLayout
    {
        readonly Android.Views.Menu menu;
        int selectedItemId;

        public BottomNavigationView(Context context)
            : this(context, null)
        {
        }

        public BottomNavigationView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            menu = new Android.Views.Menu(context);
            var menuAttribute = attrs == null ? null : attrs.GetAttributeValue(null, "menu");
            if (menuAttribute != null)
            {
                new MenuInflater(context).Inflate(ResourceTable.Reference(menuAttribute), menu);
                for (int i = 0; i < menu.Size(); i++)
                {
                    // Each item view is an empty frame carrying only the item's id: no icon or
                    // title is drawn, unlike the public bar.
                    var itemView = new Android.Support.Design.Internal.BottomNavigationItemView(context) { Id = menu.GetItem(i).ItemId };
                    itemView.Click += (sender, e) => SelectedItemId = itemView.Id;
                    AddView(itemView);
                }
            }
        }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public IMenu Menu
        {
            get { return menu; }
        }

        public int SelectedItemId
        {
            get { return selectedItemId; }
            set
            {
                var item = menu.FindItem(value);
                if (item != null)
                {
                    selectedItemId = value;
                    item.SetChecked(true);
                    NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(true, item));
                }
            }
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public IMenuItem Item { get; private set; }
        }
    }

    /// <summary>
    /// A plain frame layout: the child behaviors of the public CoordinatorLayout, such as scrolling
    /// or anchoring, are not applied.
    /// </summary>
    public class CoordinatorLayout : Android.Widget.FrameLayout
    {
        public CoordinatorLayout(Context context)
            : base(context)
        {
        }

        public CoordinatorLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }

    /// <summary>
    /// Tabs of a view pager's pages; selecting a tab shows its page and raises TabSelected.
    /// </summary>
    public class TabLayout : Android.Widget.FrameLayout
    {
        readonly System.Collections.Generic.List<Tab> tabs = new System.Collections.Generic.List<Tab>();
        AndroidX.ViewPager.Widget.ViewPager viewPager;

        public TabLayout(Context context)
            : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public int SelectedTabPosition { get; private set; }

        public int TabCount
        {
            get { return tabs.Count; }
        }

        public Tab GetTabAt(int index)
        {
            return index >= 0 && index < tabs.Count ? tabs[index] : null;
        }

        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            this.viewPager = viewPager;
            tabs.Clear();
            var adapter = viewPager.Adapter;
            // The tabs are built once from the adapter as it is now; the public TabLayout also
            // follows later changes of the adapter and rebuilds them.
            for (int i = 0; adapter != null && i < adapter.Count; i++)
            {
                tabs.Add(new Tab(this, i) { Text = adapter.GetPageTitle(i) });
            }
            SelectedTabPosition = viewPager.CurrentItem;
            viewPager.PageSelected += (s, e) => Select(GetTabAt(e.Position));
        }

        /// <summary>
        /// Selects a tab other than the selected one: TabSelected is raised and the pager shows its page.
        /// </summary>
        internal void Select(Tab tab)
        {
            // Selecting the already selected tab raises nothing here, where the public TabLayout
            // raises its reselected event.
            if (tab == null || tab.Position == SelectedTabPosition)
            {
                return;
            }
            SelectedTabPosition = tab.Position;
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
            if (viewPager != null)
            {
                viewPager.CurrentItem = tab.Position;
            }
        }

        public class Tab : Java.Lang.Object
        {
            readonly TabLayout parent;

            internal Tab(TabLayout parent, int position)
            {
                this.parent = parent;
                Position = position;
            }

            public int Position { get; private set; }

            public string Text { get; set; }

            public Tab SetText(string text)
            {
                Text = text;
                return this;
            }

            public Tab SetIcon(int resId)
            {
                // The icon resource is ignored.
                return this;
            }

            public void Select()
            {
                parent.Select(this);
            }
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; private set; }
        }
    }
}

namespace Android.Support.Media
{
    public class ExifInterface : AndroidX.ExifInterface.Media.ExifInterface
    {
        public ExifInterface(string filename)
            : base(filename)
        {
        }

        public ExifInterface(System.IO.Stream inputStream)
            : base(inputStream)
        {
        }
    }
}

namespace Android.Media
{
    public class ExifInterface : AndroidX.ExifInterface.Media.ExifInterface
    {
        public ExifInterface(string filename)
            : base(filename)
        {
        }

        public ExifInterface(System.IO.Stream inputStream)
            : base(inputStream)
        {
        }
    }
}
