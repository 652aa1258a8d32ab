/*
 * Displays recipe ingredients as text rows at a caller-set font size, and colours each row by
 * whether its ingredient is checked. Every GetView call inflates a new TextView row and formats
 * the ingredient's text without any checked styling. It then lays one colour span over the whole
 * text. UpdateDataSet swaps the list and UpdateTextSize changes the font; both request a redraw.
 */
using Android.Content;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Widget;
using Android.Views;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using System.Collections.Generic;

namespace GarnoLio.Pages.Adapters
{
    public class RecipeIngredientsAdapter : BaseAdapter
    {
        private readonly Context context;
        private List<SelectableObject<AttributedString>> list;

        private ComplexUnitType fontUnitType;
        private float fontSize;

        public RecipeIngredientsAdapter(Context context, List<SelectableObject<AttributedString>> list,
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
        /// Affects all rows on the next redraw, since GetView applies these values each time.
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
            return null;
        }

        public override long GetItemId(int position)
        {
            // Could get read of this and the GetItem, but might be better to have them anyway (the itemId could identify an item in some way)
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // convertView is ignored and a new row is inflated every time; the layout root has to
            // be a TextView for the cast below.
            convertView = ((LayoutInflater)this.context.GetSystemService("layout_inflater")).Inflate(Resource.Layout.ListRow_CheckableItemTextView, parent, false);

            var selectableAttributedString = this.list[position];

            var textView = (TextView)convertView;
            textView.SetTextSize(this.fontUnitType, this.fontSize);

            // false is passed so the helper adds no checked styling; the checked state is shown
            // only by the colour span below.
            var textFormatted = Common.StringUtils.GetSpannableString(selectableAttributedString.Value, false);

            // Checked items take the shopping-list text colour from resources; the rest take the
            // theme's foreground colour.
            var color = (selectableAttributedString.IsChecked) ? new Android.Graphics.Color(ContextCompat.GetColor(this.context, Resource.Color.element_text_shopping_list))
                                                               : GarnoLio.Common.UI.ThemeAttributeColour(this.context, this.context.Theme, global::Android.Resource.Attribute.ColorForeground);

            // The span runs from 0 to the length of the unformatted text, so the formatted text
            // must be no shorter than the unformatted value.
            textFormatted.SetSpan(new ForegroundColorSpan(color), 0, selectableAttributedString.Value.UnformattedValue.Length, SpanTypes.ExclusiveExclusive);
            textView.TextFormatted = textFormatted;

            return convertView;
        }
    }
}
