/*
 * Lists meal types, each with a coloured circle, a formatted time, a name and a delete button.
 * Rows are inflated once and their views kept in a ViewHolder in the row's Tag. Every bind records
 * the meal type for that position in the holder and repaints the row from it. A delete tap finds
 * that holder through the button's parent and passes the bound meal type to the caller's handler;
 * the adapter removes nothing itself.
 */
using Android.Content;
using Android.Widget;
using Android.Views;
using GarnoLio.Core.DataModel;
using System.Collections.ObjectModel;
using Android.Graphics.Drawables.Shapes;
using Android.Graphics.Drawables;
using Android.Graphics;
using System;
using GarnoLio.Common;

namespace GarnoLio.Pages.Adapters
{
    public class MealTypesListAdapter : BaseAdapter
    {
        private readonly Context context;
        private ObservableCollection<MealType> editableList;
        /// <summary>
        /// Receives the meal type of the row whose delete button was tapped.
        /// </summary>
        private Action<MealType> deleteHandler;

        public MealTypesListAdapter(Context context, ObservableCollection<MealType> editableList, Action<MealType> deleteHandler)
        {
            this.context = context;
            this.editableList = editableList;
            this.deleteHandler = deleteHandler;
        }
        /// <summary>
        /// Sets the data the adapter should use to update the dataset
        /// </summary>
        public void UpdateDataSet(ObservableCollection<MealType> editableList)
        {
            // The new collection is used on the redraw that NotifyDataSetChanged requests.
            this.editableList = editableList;
            this.NotifyDataSetChanged();
        }
        public override int Count
        {
            get { return this.editableList.Count; }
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
            public MealType mealType;
            public View vwMealTypeCircle;
            public TextView txtMealTime;
            public TextView txtName;
            public ImageButton btnDelete;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            if (convertView == null)
            {
                convertView = ((LayoutInflater)this.context.GetSystemService("layout_inflater")).Inflate(Resource.Layout.ListRow_MealTypes, parent, false);

                holder = new ViewHolder();
                holder.vwMealTypeCircle = convertView.FindViewById<View>(Resource.Id.vwMealTypeCircle);
                holder.txtMealTime = convertView.FindViewById<TextView>(Resource.Id.txtMealTime);
                holder.txtName = convertView.FindViewById<TextView>(Resource.Id.txtName);
                holder.btnDelete = convertView.FindViewById<ImageButton>(Resource.Id.btnDelete);
                // The tint is set once at inflation from the app theme's button colour, and
                // recycled rows keep it.
                holder.btnDelete.SetColorFilter(GarnoLio.AppTheme.Instance.ImageButtonColour);
                // The handler is subscribed only at inflation, so a recycled row still has a
                // single handler.
                holder.btnDelete.Click += btnDelete_Click;

                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ViewHolder;
            }
            // Keeping the current meal type in the holder lets the shared click handler act on
            // whatever item the recycled row now shows.
            holder.mealType = this.editableList[position];

            // A new oval per bind, filled with the meal type's own RGB values, keeps a recycled
            // row from showing an old colour.
            ShapeDrawable oval = new ShapeDrawable(new OvalShape());
            oval.Paint.Color = new Color(holder.mealType.MealTypeColour.Red, holder.mealType.MealTypeColour.Green, holder.mealType.MealTypeColour.Blue);
            holder.vwMealTypeCircle.Background = oval;
            holder.txtMealTime.Text = holder.mealType.MealTimeFormatted;
            holder.txtName.Text = holder.mealType.Name;

            return convertView;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // This depends on the button being a direct child of the row root whose Tag holds the
            // ViewHolder.
            ViewHolder holder = ((sender as View).Parent as View).Tag as ViewHolder;
            var mealType = holder.mealType;
            deleteHandler.Invoke(mealType);
        }
    }
}
