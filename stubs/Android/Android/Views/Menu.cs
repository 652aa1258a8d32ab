// Stand-in for Android.Views.IMenu, IMenuItem, Menu and MenuInflater: menus read from the app's menu XML, kept as items.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.StandIn;

namespace Android.Views
{
    public interface IMenu : Android.Runtime.IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        void RemoveItem(int id);
        void Clear();
        void SetGroupCheckable(int group, bool checkable, bool exclusive);
        void SetGroupVisible(int group, bool visible);
    }

    public interface IMenuItem : Android.Runtime.IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        bool IsChecked { get; }
        bool IsCheckable { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        IMenu SubMenu { get; }
        Drawable Icon { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetChecked(bool isChecked);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetShowAsAction(ShowAsAction actionEnum);
        bool HasSubMenu { get; }
    }

    [Flags]
    public enum ShowAsAction
    {
        Never = 0,
        IfRoom = 1,
        Always = 2,
        WithText = 4,
        CollapseActionView = 8,
    }

    /// <summary>
    /// A menu: its items in order (with submenus and groups).
    /// </summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        public const int None = 0;
        public const int First = 1;

        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public Menu(Context context)
        {
            Context = context;
        }

        public Context Context { get; private set; }

        public int Size()
        {
            return Items.Count;
        }

        public IMenuItem GetItem(int index)
        {
            return Items[index];
        }

        /// <summary>
        /// The item with the id, in this menu or a submenu.
        /// </summary>
        public IMenuItem FindItem(int id)
        {
            foreach (var item in Items)
            {
                if (item.ItemId == id)
                {
                    return item;
                }
                if (item.SubMenu != null)
                {
                    var found = item.SubMenu.FindItem(id);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public IMenuItem Add(string title)
        {
            return Add(None, None, None, title);
        }

        /// <summary>
        /// The order argument is ignored, so items stay in the order they were added, while Android
        /// sorts menu items by their order value.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = NewItem(groupId, itemId);
            item.Title = title;
            Items.Add(item);
            return item;
        }

        internal virtual MenuItem NewItem(int groupId, int itemId)
        {
            return new MenuItem(this, groupId, itemId);
        }

        public void RemoveItem(int id)
        {
            // Every item in this menu with the id is removed here; Android's menu removes only the
            // first one it finds.
            Items.RemoveAll(item => item.ItemId == id);
        }

        public void Clear()
        {
            Items.Clear();
        }

        public void SetGroupCheckable(int group, bool checkable, bool exclusive)
        {
            foreach (var item in Items.Where(i => i.GroupId == group))
            {
                item.IsCheckable = checkable;
                item.Exclusive = exclusive;
            }
        }

        public void SetGroupVisible(int group, bool visible)
        {
            foreach (var item in Items.Where(i => i.GroupId == group))
            {
                item.IsVisible = visible;
            }
        }
    }

    /// <summary>
    /// One menu item: id, title, icon and its checked, visible and enabled state.
    /// </summary>
    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        readonly Menu menu;

        protected internal MenuItem(Menu menu, int groupId, int itemId)
        {
            this.menu = menu;
            GroupId = groupId;
            ItemId = itemId;
            IsVisible = true;
            IsEnabled = true;
        }

        public int ItemId { get; private set; }

        public int GroupId { get; private set; }

        public string Title { get; set; }

        public bool IsChecked { get; internal set; }

        public bool IsCheckable { get; internal set; }

        internal bool Exclusive { get; set; }

        public bool IsVisible { get; internal set; }

        public bool IsEnabled { get; internal set; }

        public IMenu SubMenu { get; internal set; }

        public bool HasSubMenu
        {
            get { return SubMenu != null; }
        }

        public Drawable Icon { get; private set; }

        public ShowAsAction ShowAsAction { get; private set; }

        public IMenuItem SetTitle(string title)
        {
            Title = title;
            return this;
        }

        /// <summary>
        /// Checks the item; in an exclusive group the others are unchecked.
        /// </summary>
        public IMenuItem SetChecked(bool isChecked)
        {
            if (isChecked && Exclusive)
            {
                foreach (var other in menu.Items.Where(i => i.GroupId == GroupId))
                {
                    other.IsChecked = false;
                }
            }
            IsChecked = isChecked;
            return this;
        }

        public IMenuItem SetCheckable(bool checkable)
        {
            IsCheckable = checkable;
            return this;
        }

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetEnabled(bool enabled)
        {
            IsEnabled = enabled;
            return this;
        }

        public IMenuItem SetIcon(int iconRes)
        {
            Icon = new ResourceDrawable(iconRes);
            return this;
        }

        public IMenuItem SetIcon(Drawable icon)
        {
            Icon = icon;
            return this;
        }

        public IMenuItem SetShowAsAction(ShowAsAction actionEnum)
        {
            ShowAsAction = actionEnum;
            return this;
        }

        public override string ToString()
        {
            return Title;
        }
    }

    /// <summary>
    /// Reads a menu resource (Resources/menu) into a menu: items, groups and submenus with their ids,
    /// titles, icons and checked / visible / enabled state.
    /// </summary>
    public class MenuInflater : Java.Lang.Object
    {
        readonly Context context;

        public MenuInflater(Context context)
        {
            this.context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            var root = XDocument.Load(ResourceTable.FilePath(menuRes)).Root;
            // The cast means only a Menu of this stub can be filled, while Android's inflater
            // takes any IMenu.
            Read(root, (Menu)menu, Menu.None);
        }

        void Read(XElement element, Menu menu, int groupId)
        {
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "group")
                {
                    Read(child, menu, ResourceTable.Reference(Attribute(child, "id")));
                    // Only checkableBehavior is read from a group. Its visible and enabled
                    // attributes are not applied, as Android does, and the group's items are read
                    // before checkability is set.
                    bool checkable = Attribute(child, "checkableBehavior") == "single" || Attribute(child, "checkableBehavior") == "all";
                    if (checkable)
                    {
                        menu.SetGroupCheckable(ResourceTable.Reference(Attribute(child, "id")), true, Attribute(child, "checkableBehavior") == "single");
                    }
                }
                else if (child.Name.LocalName == "item")
                {
                    // orderInCategory and showAsAction in the XML are not read, so every item
                    // keeps ShowAsAction.Never. Android applies both from the resource.
                    var item = (MenuItem)menu.Add(groupId, ResourceTable.Reference(Attribute(child, "id")), Menu.None, ResourceTable.Resolve(Attribute(child, "title")));
                    var icon = Attribute(child, "icon");
                    if (icon != null)
                    {
                        item.SetIcon(ResourceTable.Reference(icon));
                    }
                    item.IsCheckable = Attribute(child, "checkable") == "true";
                    item.IsChecked = Attribute(child, "checked") == "true";
                    item.IsVisible = Attribute(child, "visible") != "false";
                    item.IsEnabled = Attribute(child, "enabled") != "false";
                    var subMenu = child.Element("menu");
                    if (subMenu != null)
                    {
                        var sub = new Menu(context);
                        Read(subMenu, sub, Menu.None);
                        item.SubMenu = sub;
                    }
                }
            }
        }

        static string Attribute(XElement element, string localName)
        {
            var attribute = element.Attributes().FirstOrDefault(a => a.Name.LocalName == localName);
            return attribute == null ? null : attribute.Value;
        }
    }
}
