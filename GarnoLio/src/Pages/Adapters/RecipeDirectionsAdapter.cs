/*
 * Displays recipe directions as one text row each, at a font size the caller can change. Each item
 * pairs formatted text with a checked state, and StringUtils.GetSpannableString turns both into
 * the styled text shown. GetView inflates a fresh row on every call instead of reusing
 * convertView, so there is no cached view state to reset between items.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Widget;
using Android.Views;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using System.Collections.Generic;

namespace GarnoLio.Pages.Adapters
{
    public class RecipeDirectionsAdapter : BaseAdapter
    {
        private readonly Context context;
        private List<SelectableObject<AttributedString>> list;

        private ComplexUnitType fontUnitType;
        private float fontSize;
        public RecipeDirectionsAdapter(Context context, List<SelectableObject<AttributedString>> list,
                                       ComplexUnitType fontUnitType, float fontSize)
        {
            this.context = context;
            this.list = list;

            this.fontUnitType = fontUnitType;
            this.fontSize = fontSize;
        }
        /// <summary>
        /// Sets the data the adapter should use to update the dataset
        /// </summary>
        public void UpdateDataSet(List<SelectableObject<AttributedString>> list)
        {
            this.list = list;
            this.NotifyDataSetChanged();
        }

        /// <summary>
        /// Stores the new unit and size and requests a redraw, so every row picks them up in
        /// GetView.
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
            // Could get rid of this and GetItem, but might be better to have them anyway (the itemId could identify an item in some way).
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // The layout's root must be a TextView, since it is cast to one below.
            convertView = ((LayoutInflater)this.context.GetSystemService("layout_inflater")).Inflate(Resource.Layout.ListRow_CheckableItemTextView, parent, false);

            SelectableObject<AttributedString> selectableAttributedString = this.list[position];

            var textView = (TextView)convertView;
            textView.SetTextSize(this.fontUnitType, this.fontSize);

            // The checked state goes to the formatting helper, so how a checked step looks is
            // decided there.
            var textFormatted = Common.StringUtils.GetSpannableString(selectableAttributedString.Value, selectableAttributedString.IsChecked);

            textView.TextFormatted = textFormatted;

            return convertView;
        }
    }
}
