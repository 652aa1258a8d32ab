// Stand-in for a popup menu's window on the device: the menu shown over the page, whose item the host picks.
using System;
using Android.App;
using Android.Views;

namespace Android.StandIn
{
    /// <summary>
    /// A shown popup menu on the window stack; picking an item closes it and tells the menu's owner.
    /// </summary>
    public sealed class MenuWindow : Dialog
    {
        readonly Action<IMenuItem> picked;

        internal MenuWindow(Android.Content.Context context, Menu menu, Action<IMenuItem> picked)
            : base(context)
        {
            Menu = menu;
            this.picked = picked;
        }

        public Menu Menu { get; private set; }

        /// <summary>
        /// Picks the item with the id.
        /// </summary>
        public void Pick(int itemId)
        {
            Pick(Menu.FindItem(itemId));
        }

        /// <summary>
        /// Picks the item (one made in code may have no id of its own); an item with a submenu opens it in
        /// the window instead.
        /// </summary>
        public void Pick(IMenuItem item)
        {
            if (item.HasSubMenu)
            {
                Menu = (Menu)item.SubMenu;
                return;
            }
            Dismiss();
            picked?.Invoke(item);
        }
    }
}
