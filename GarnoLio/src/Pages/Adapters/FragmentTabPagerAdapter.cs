/*
 * Supplies a ViewPager with one page per entry in a caller-owned list of title and fragment pairs.
 */
using System.Collections.Generic;

using Android.Runtime;
using Android.Support.V4.App;

namespace GarnoLio.Pages.Adapters
{
    public class FragmentTab
    {
        public string Title;
        public Android.Support.V4.App.Fragment Fragment;
    }

    public class FragmentTabPagerAdapter : FragmentPagerAdapter
    {
        List<FragmentTab> fragmentTabs;

        public FragmentTabPagerAdapter(FragmentManager p0, List<FragmentTab> fragmentTabs) : base(p0)
        {
            // The list is kept by reference, so later changes to it appear once the adapter is
            // notified.
            this.fragmentTabs = fragmentTabs;
        }

        public override int Count
        {
            get
            {
                return fragmentTabs.Count;
            }
        }

        public override Fragment GetItem(int position)
        {
            // Unlike the title, the position is not wrapped, so it must be a valid index into the
            // list.
            return fragmentTabs[position].Fragment;
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int p0)
        {
            // The position is wrapped modulo the tab count, e.g. position 5 with 3 tabs shows the
            // title of tab 2; an empty list throws.
            return new Java.Lang.String(fragmentTabs[p0 % fragmentTabs.Count].Title);
        }
    }
}
