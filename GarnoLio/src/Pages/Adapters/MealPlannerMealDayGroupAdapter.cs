/*
 * Builds the meal planner's day cells, one per MealDayGroup of the page model, for either a weekly
 * list or a monthly grid, and routes taps, long presses, checkbox clicks and drags back to the
 * handlers passed in at construction. GetView inflates a day row once, then fills it with one
 * child view per meal, reusing child views already made for that row and hiding extra ones. The
 * day ViewHolder and each MealViewHolder sit in their view's Tag, so the event methods find the
 * day or meal from the sender alone. The current calendar type decides padding, colours, which
 * meal layout is inflated and the monthly row height.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;

namespace GarnoLio.Pages.Adapters
{
	public class MealPlannerMealDayGroupAdapter : BaseAdapter
	{
		private readonly Context context;
        private MealPlannerPageModel mealPlannerPageModel;
        private MealPlannerCalendarType calendarType;

        private Action<MealDayGroup> addMealClickedHandler;
        private Action<SelectableObject<Meal>> mealClickedHandler;
        private Action<View, Meal> mealLongClickedHandler;
        private Action<SelectableObject<Meal>, bool> mealCheckedHandler;
        private Action<View, View.DragEventArgs, DateTime> dateDragHandler;

        public MealPlannerMealDayGroupAdapter(
            Context context,
			MealPlannerPageModel mealPlannerPageModel, 
            MealPlannerCalendarType mealPlannerCalendarType,
            Action<MealDayGroup> addMealClickedHandler,
            Action<SelectableObject<Meal>> mealClickedHandler,
            Action<View, Meal> mealLongClickedHandler,
            Action<SelectableObject<Meal>, bool> mealCheckedHandler,
            Action<View, View.DragEventArgs, DateTime> dateDragHandler)
        {
            this.context = context;
            this.mealPlannerPageModel = mealPlannerPageModel;
            calendarType = mealPlannerCalendarType;

            this.addMealClickedHandler = addMealClickedHandler;
            this.mealClickedHandler = mealClickedHandler;
            this.mealLongClickedHandler = mealLongClickedHandler;
            this.mealCheckedHandler = mealCheckedHandler;
            this.dateDragHandler = dateDragHandler;
        }

        /// <summary>
        /// Only stores the type; it does not notify the adapter, and views already inflated keep
        /// the padding and meal layouts chosen when they were created.
        /// </summary>
        public void UpdateCalendarType(MealPlannerCalendarType calendarType)
        {
            this.calendarType = calendarType;
        }

        public override int Count
        {
            get => mealPlannerPageModel.MealDayGroups.Count;
        }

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
            ViewHolder viewHolder;
            // Fetched on every call because meal child views may need inflating even when the day
            // row itself is recycled.
            var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

            if (convertView == null)  // if it's not recycled, initialize some attributes
            {
                int layoutId = Resource.Layout.listitem_mealplanner_mealdaygroup;
                
                convertView = layoutInflater.Inflate(layoutId, parent, false);

                if (calendarType == MealPlannerCalendarType.Monthly)
                {
                    // Monthly cells get side padding only at inflation: 5 dp on tablets, 2 dp on
                    // phones.
                    int padding = UI.DPtoPx(UI.IsTablet ? 5 : 2);
                    convertView.SetPadding(padding, 0, padding, 0);
                }

                viewHolder = new ViewHolder();
                viewHolder.mealViews = new List<View>();
                viewHolder.txtDate = convertView.FindViewById<TextView>(Resource.Id.txtDate);
                viewHolder.lnrMeals = convertView.FindViewById<LinearLayout>(Resource.Id.lnrMeals);
                viewHolder.btnAddMeal = convertView.FindViewById<Button>(Resource.Id.btnAddMeal);

                // These handlers are subscribed once per inflated row, so recycling never stacks
                // duplicate subscriptions.
                viewHolder.btnAddMeal.Click += BtnAddMeal_Click;
                // Tapping anywhere on the day cell calls the same handler as the add button, which
                // still lets a meal be added in the monthly view, where the button is hidden.
                convertView.Click += Date_Click;
                convertView.Drag += Date_Drag;
                convertView.Tag = viewHolder;
            }
            else  // If this is a recycled view, just retrieve the stored attributes.
            {
                viewHolder = convertView.Tag as ViewHolder;
            }

            var mealDayGroup = mealPlannerPageModel.MealDayGroups[position];
            
            if (calendarType == MealPlannerCalendarType.Monthly)
            {
                // DateTime equality compares ticks, so the today highlight matches only when Date
                // is exactly midnight of the current day; the weekly text colour below uses the
                // same test.
                if (mealDayGroup.Date == DateTime.Today)
                    convertView.SetBackgroundColor(UI.WithOpacity(UI.ThemeAttributeColour(context.Theme, Resource.Attribute.colorAccentLight), 0.12));
                else
                    convertView.SetBackgroundColor(new Color(ContextCompat.GetColor(context, Resource.Color.dayGroupBorder)));
            }

            viewHolder.mealDayGroup = mealDayGroup;
            viewHolder.txtDate.Text = mealDayGroup.FormattedDate;
            // Monthly adds a 2 dp top margin to the date; weekly instead colours the date text,
            // accent for today and the normal day colour otherwise.
            if (calendarType == MealPlannerCalendarType.Monthly)
            {
                (viewHolder.txtDate.LayoutParameters as ViewGroup.MarginLayoutParams)?.SetMargins(0, UI.DPtoPx(2), 0, 0);
            }
            else
            {
                viewHolder.txtDate.SetTextColor(mealDayGroup.Date == DateTime.Today 
                    ? UI.ThemeAttributeColour(context.Theme, Resource.Attribute.colorAccentLight) 
                    : new Color(ContextCompat.GetColor(context, Resource.Color.dayGroupTextColor)));
            }
            // The add button shows only in the weekly view; its text and enabled state come from
            // the page model for every row.
            viewHolder.btnAddMeal.Visibility = calendarType == MealPlannerCalendarType.Weekly ? ViewStates.Visible : ViewStates.Gone;
            viewHolder.btnAddMeal.Text = "+ " + mealPlannerPageModel.AddButtonText;
            viewHolder.btnAddMeal.Enabled = mealPlannerPageModel.IsAddButtonEnabled;

            // Meals are matched to child views by index: meal i reuses the i-th view made earlier
            // for this row, or a new one is inflated once the row has fewer views than meals.
            for (int i = 0; i < mealDayGroup.Meals.Count; ++i)
            {
                var meal = mealDayGroup.Meals[i];

                View mealView;
                MealViewHolder mealViewHolder;
                if (i < viewHolder.mealViews.Count)
                {
                    mealView = viewHolder.mealViews[i];
                    mealView.Visibility = ViewStates.Visible;
                    mealViewHolder = (MealViewHolder)mealView.Tag;
                }
                else
                {
					// Weekly uses the tall meal layout; monthly uses a compact layout picked by
					// device type.
					int mealLayoutId = calendarType == MealPlannerCalendarType.Weekly ? Resource.Layout.listitem_mealplanner_meal_tall : UI.IsTablet ? Resource.Layout.listitem_mealplanner_meal_compact_tablet : Resource.Layout.listitem_mealplanner_meal_compact_phone;

					// Inflated without a parent, so the root's layout_ attributes are not applied
					// and the LinearLayout supplies default layout parameters when the view is
					// added.
					mealView = layoutInflater.Inflate(mealLayoutId, null);
                    viewHolder.mealViews.Add(mealView);

                    mealView.Click += Meal_Click;
                    mealView.LongClick += Meal_LongClick;

                    mealViewHolder = new MealViewHolder();
                    mealView.Tag = mealViewHolder;

                    mealViewHolder.cbxIsChecked = mealView.FindViewById<CheckBox>(Resource.Id.cbxIsChecked);
                    // Lookups for the checkbox, meal type text and notes may return null for a
                    // given layout, so these views are null-checked before use.
                    if (mealViewHolder.cbxIsChecked != null) mealViewHolder.cbxIsChecked.Click += CbxIsChecked_Click;
                    mealViewHolder.txtMealType = mealView.FindViewById<TextView>(Resource.Id.txtMealType);
                    mealViewHolder.vwMealTypeCircle = mealView.FindViewById<View>(Resource.Id.vwMealTypeCircle);
                    mealViewHolder.txtTitle = mealView.FindViewById<TextView>(Resource.Id.txtTitle);
                    mealViewHolder.txtNotes = mealView.FindViewById<TextView>(Resource.Id.txtNotes);

                    viewHolder.lnrMeals.AddView(mealView);
                }

                // Rebound on every pass so the click, long-click and checkbox handlers act on the
                // meal now shown, not the one the reused view last held.
                mealViewHolder.meal = meal;

                if (mealViewHolder.cbxIsChecked != null)
                {
                    mealViewHolder.cbxIsChecked.Checked = meal.IsChecked;
					mealViewHolder.cbxIsChecked.Visibility = mealPlannerPageModel.IsCheckboxVisible ? ViewStates.Visible : ViewStates.Gone;
				}
				if (mealViewHolder.vwMealTypeCircle != null)
				{
					// The circle is hidden only for the monthly view on a phone while checkboxes
					// are visible; every other combination shows it.
					mealViewHolder.vwMealTypeCircle.Visibility = calendarType == MealPlannerCalendarType.Monthly && UI.IsPhone && mealPlannerPageModel.IsCheckboxVisible ? ViewStates.Gone : ViewStates.Visible;

				}
                if (mealViewHolder.txtMealType != null)
                {
                    mealViewHolder.txtMealType.Text = meal.Value.MealTypeName;
                    mealViewHolder.txtMealType.Visibility = calendarType == MealPlannerCalendarType.Weekly ? ViewStates.Visible : ViewStates.Gone;
                }

                var mealTypeCircle = new ShapeDrawable(new OvalShape());
                // The three-argument Color constructor gives an opaque colour from the meal type's
                // red, green and blue parts.
                mealTypeCircle.Paint.Color = new Color(meal.Value.MealTypeColor.Red, meal.Value.MealTypeColor.Green, meal.Value.MealTypeColor.Blue);
                mealViewHolder.vwMealTypeCircle.Background = mealTypeCircle;

                mealViewHolder.txtTitle.Text = meal.Value.Title;
                // Monthly titles are forced onto one line, and checked meals are shown in bold.
                mealViewHolder.txtTitle.SetSingleLine(calendarType == MealPlannerCalendarType.Monthly);
				mealViewHolder.txtTitle.SetTypeface(null, meal.IsChecked ? TypefaceStyle.Bold : TypefaceStyle.Normal);
				if (mealViewHolder.txtNotes != null)
				{
					mealViewHolder.txtNotes.Text = meal.Value.Notes;
					mealViewHolder.txtNotes.Visibility = !string.IsNullOrEmpty(meal.Value.Notes) ? ViewStates.Visible : ViewStates.Gone;
				}
			}

			// Hide any leftover views
			for (int i = viewHolder.lnrMeals.ChildCount - 1; i >= mealDayGroup.Meals.Count; --i)
			{
				// Extra views are hidden rather than removed, and the reuse branch above makes
				// them visible again when a later binding needs them: a row that showed three
				// meals and now has one keeps views 1 and 2 as Gone and rebinds view 0.
				viewHolder.lnrMeals.GetChildAt(i).Visibility = ViewStates.Gone;
			}

			// Fit five week rows into the available height
			if (calendarType == MealPlannerCalendarType.Monthly)
            {
                // For example, with a parent 1004 px high and 1 dp equal to 1 px, each row is
                // (1004 - 4) / 5 = 200 px. LayoutParameters is set because the row was inflated
                // with the parent as root.
                convertView.LayoutParameters.Height = (int)((parent.Height - 4 * UI.DPtoPx(1)) / 5d);
            }

            return convertView;
        }

        private void BtnAddMeal_Click(object sender, EventArgs e)
        {
            var button = (Button)sender;
            // The add button must be a direct child of the day row root that carries the
            // ViewHolder.
            var viewHolder = ((View)button.Parent).Tag as ViewHolder;
            addMealClickedHandler(viewHolder.mealDayGroup);
        }

        private void Date_Click(object sender, EventArgs e)
        {
            var view = (View)sender;
            var viewHolder = view.Tag as ViewHolder;
            addMealClickedHandler(viewHolder.mealDayGroup);
        }

        private void Date_Drag(object sender, View.DragEventArgs e)
        {
            var view = (View)sender;
            var viewHolder = view.Tag as ViewHolder;
            // Passes the cell's own date along with the raw drag event, leaving the handler to
            // decide what the drag means.
            dateDragHandler(view, e, viewHolder.mealDayGroup.Date);
        }

        private void Meal_Click(object sender, EventArgs e)
        {
            var view = (View)sender;
            var viewHolder = view.Tag as MealViewHolder;
            mealClickedHandler(viewHolder.meal);
        }

        private void Meal_LongClick(object sender, View.LongClickEventArgs e)
        {
            var view = (View)sender;
            // Long presses on views that are not currently shown are ignored; otherwise haptic
            // feedback is given even when it is turned off globally, and the plain Meal rather
            // than its SelectableObject wrapper is passed on.
            if (!view.IsShown) return;

			view.PerformHapticFeedback(FeedbackConstants.LongPress, FeedbackFlags.IgnoreGlobalSetting);

            var viewHolder = view.Tag as MealViewHolder;
            mealLongClickedHandler(view, viewHolder.meal.Value);
        }

        private void CbxIsChecked_Click(object sender, EventArgs e)
        {
            var checkBox = (CheckBox)sender;
            // The checkbox must sit directly in the meal view root, whose Tag holds the
            // MealViewHolder; the checkbox's new Checked state is passed along with the meal.
            var view = (View)checkBox.Parent;
            var viewHolder = view.Tag as MealViewHolder;
            mealCheckedHandler(viewHolder.meal, checkBox.Checked);
        }

        /// <summary>
        /// Per day row: the day last bound plus the meal child views created for it so far, in the
        /// order they were added to lnrMeals.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public MealDayGroup mealDayGroup;
            public TextView txtDate;
            public LinearLayout lnrMeals;
            public Button btnAddMeal;
            public List<View> mealViews;
            
            public ViewHolder() { }
        }

        /// <summary>
        /// Per meal child view: the meal last bound to it and the sub-views found when it was
        /// inflated.
        /// </summary>
        private class MealViewHolder : Java.Lang.Object
        {
            public SelectableObject<Meal> meal;
            public CheckBox cbxIsChecked;
            public TextView txtMealType;
            public View vwMealTypeCircle;
			public TextView txtTitle;
            public TextView txtNotes;

            public MealViewHolder() { }
        }
	}
}
