/*
 * Feeds a Spinner of cookbook fonts, drawing each entry in its own typeface. The closed spinner
 * always renders the currently selected entry, so its width follows that entry's text. Drop-down
 * rows render their own positions. Both paths go through CreateView with different layouts.
 */
using System.Collections.Generic;
using GarnoLio.Core.DataModel;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarnoLio.Core.Common;
using GarnoLio.Common;

namespace GarnoLio.Pages.Adapters
{
    public class DynamicWidthCookbookFontAdapter : BaseAdapter
    {
        private Spinner spinner;
        private readonly Context context;
        private List<CookbookFontItem> list;

        public DynamicWidthCookbookFontAdapter(Context context, List<CookbookFontItem> list, Spinner spinner)
        {
            this.spinner = spinner;
            this.context = context;
            this.list = list;
        }

        public void UpdateDataSet(List<CookbookFontItem> list)
        {
            this.list = list;
            NotifyDataSetChanged();
        }

        public override int Count => list.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Ignores position and uses the spinner's selection, so the collapsed view shows the
            // chosen font's description in that font.
            return CreateView(spinner.SelectedItemPosition, convertView, parent,
                Resource.Layout.spinner_cookbook_without_dropdown);
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return CreateView(position, convertView, parent, Android.Resource.Layout.SimpleSpinnerDropDownItem);
        }

        private View CreateView(int position, View convertView, ViewGroup parent, int resource)
        {
            // Reuses a recycled view when one is given and inflates only otherwise; both layouts
            // need a TextView root for the casts below.
            if (convertView == null)
            {
                var view = (context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(resource, parent, false) as TextView;
                convertView = view;
            }

            var item = list[position];
            (convertView as TextView).Text = item.Description;
            var testFont = FontUtils.TypefaceFromCookbookfont(item.Value);
            // When no typeface is found, the view keeps the one it already has.
            if (testFont != null)
                (convertView as TextView).Typeface = testFont;

            return convertView;
        }
    }
}
