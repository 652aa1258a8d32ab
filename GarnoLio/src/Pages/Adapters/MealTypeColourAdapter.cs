/*
 * Shows a palette of colours as filled circles and marks the one a meal type currently uses. Each
 * row is inflated once, with its views cached in a ViewHolder in the Tag. Every bind paints a new
 * oval in the colour at that position and shows the border only on the selected row. The palette
 * list and the meal type are set only in the constructor.
 */
using Android.Content;
using Android.Widget;
using Android.Views;
using System.Collections.Generic;
using GarnoLio.Core.DataModel;
using Android.Graphics.Drawables.Shapes;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace GarnoLio.Pages.Adapters
{
    public class MealTypeColourAdapter : BaseAdapter
    {
        private readonly Context context;

        private List<PortableColor> mealTypeColours;
        /// <summary>
        /// Its Colour value is compared with row positions, so it acts as an index into
        /// mealTypeColours.
        /// </summary>
        private MealType mealType;

        public MealTypeColourAdapter(Context context, List<PortableColor> mealTypeColours, MealType mealType)
        {
            this.context = context;
            this.mealTypeColours = mealTypeColours;
            this.mealType = mealType;
        }

        public override int Count
        {
            get { return this.mealTypeColours.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }
        
        public override long GetItemId(int position)
        {
            // Could get read of this and the GetItem, but might be better to have them anyway
            return 0;
        }
        private class ViewHolder : Java.Lang.Object
        {
            public View vwMealTypeColour;
            public LinearLayout lnrBorder;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            if (convertView == null)
            {
                convertView = ((LayoutInflater)context.GetSystemService("layout_inflater")).Inflate(Resource.Layout.ListRow_MealTypeColour, parent, false);
                
                holder = new ViewHolder();
                holder.vwMealTypeColour = convertView.FindViewById<View>(Resource.Id.vwMealTypeColour);
                holder.lnrBorder = convertView.FindViewById<LinearLayout>(Resource.Id.lnrBorder);

                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }

            // A new drawable is made per bind, so a recycled row never keeps the previous item's
            // colour.
            ShapeDrawable oval = new ShapeDrawable(new OvalShape());
            oval.Paint.Color = new Color(mealTypeColours[position].Red, mealTypeColours[position].Green, mealTypeColours[position].Blue);
            holder.vwMealTypeColour.Background = oval;
            // Example: with Colour 2, only the third circle shows its border, and a Colour outside
            // the palette range marks none. This is worked out fresh on each bind, so the border
            // follows a changed Colour once the rows are redrawn.
            holder.lnrBorder.Visibility = (position == mealType.Colour) ? ViewStates.Visible : ViewStates.Gone;

            return convertView;
        }
    }
}
