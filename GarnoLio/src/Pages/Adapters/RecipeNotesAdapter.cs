/*
 * Displays recipe notes as non-interactive text rows at a font size the caller can change. Unlike
 * the directions and ingredients lists, rows here are recycled. GetView inflates only when no
 * convertView is given, then overwrites the text and size each time. IsEnabled turns off every
 * row.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Widget;
using Android.Views;
using GarnoLio.Common;
using GarnoLio.Core.Interface.DataModel;
using System.Collections.Generic;

namespace GarnoLio.Pages.Adapters
{
    public class RecipeNotesAdapter : BaseAdapter
    {
        private readonly Context context;
        private List<AttributedString> list;

        private ComplexUnitType fontUnitType;
        private float fontSize;

        public RecipeNotesAdapter(Context context, List<AttributedString> list, ComplexUnitType fontUnitType,
                                  float fontSize)
        {
            this.context = context;
            this.list = list;

            this.fontUnitType = fontUnitType;
            this.fontSize = fontSize;
        }

        /// <summary>
        /// Sets the data the adapter should use to update the dataset
        /// </summary>
        public void UpdateDataSet(List<AttributedString> list)
        {
            this.list = list;
            this.NotifyDataSetChanged();
        }

        /// <summary>
        /// The stored values take effect on the redraw, since GetView sets the size on every row it
        /// binds.
        /// </summary>
        public void UpdateTextSize(ComplexUnitType fontUnitType, float fontSize)
        {
            this.fontUnitType = fontUnitType;
            this.fontSize = fontSize;
            this.NotifyDataSetChanged();
        }

        public override int Count
        {
            get { return this.list.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns null
            return null;
        }

        public override long GetItemId(int position)
        {
            // Could get rid of this and the GetItem, but might be better to have them anyway
            return 0;
        }

        /// <summary>
        /// Returns false for any position, so no note row can be tapped or selected.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            // This will disable the entire listview
            return false;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused as it is; both the size and the text are reset below, so
            // nothing from the previous note remains.
            if (convertView == null)
            {
                convertView = ((LayoutInflater)this.context.GetSystemService("layout_inflater")).Inflate(Resource.Layout.ListRow_ItemTextView, parent, false);
            }

            var attributedString = this.list[position];

            var textView = (TextView)convertView;
            textView.SetTextSize(this.fontUnitType, this.fontSize);

            // Notes carry no checked state, so false is always passed.
            var textFormatted = Common.StringUtils.GetSpannableString(attributedString, false);

            textView.TextFormatted = textFormatted;

            return convertView;
        }
    }
}
