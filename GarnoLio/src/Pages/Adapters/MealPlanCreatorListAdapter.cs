/*
 * Binds one list row per MealDayGroup: a date heading above a stack of meal cards inside lnrMeals.
 * Meal cards are inflated on demand and kept in the row's ViewHolder.mealViews. A recycled row
 * reuses its cards, inflates more only when a day has more meals than before, and hides the
 * surplus. Taps, long presses, the Change label and drags onto a row go through small event
 * methods. These read the bound object back from the view's Tag and pass it to the delegates given
 * to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;

using Localization.Core;

using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Adapters
{
	public class MealPlanCreatorListAdapter : BaseAdapter
	{
		private readonly Context context;

		private ObservableCollection<MealDayGroup> mealDayGroups;

		/// <summary>
		/// Delegates from the owning page; the adapter only forwards events to them, with the bound
		/// meal or the row's date.
		/// </summary>
		private readonly Action<SelectableObject<Meal>> changeMealHandler;
		private readonly Action<SelectableObject<Meal>> mealClickedHandler;
		private readonly Action<View, Meal> mealLongClickedHandler;
		private readonly Action<View, View.DragEventArgs, DateTime> dateDragHandler;

		public MealPlanCreatorListAdapter(Context context,
			ObservableCollection<MealDayGroup> mealDayGroups, 
			Action<SelectableObject<Meal>> changeMealHandler,
			Action<SelectableObject<Meal>> mealClickedHandler,
			Action<View, Meal> mealLongClickedHandler,
			Action<View, View.DragEventArgs, DateTime> dateDragHandler)
		{
			this.context = context;
			this.mealDayGroups = mealDayGroups;

			this.changeMealHandler = changeMealHandler;
			this.mealClickedHandler = mealClickedHandler;
			this.mealLongClickedHandler = mealLongClickedHandler;
			this.dateDragHandler = dateDragHandler;
		}

		/// <summary>
		/// Replaces the collection reference and calls NotifyDataSetChanged so visible rows are
		/// rebound from it; the adapter does not subscribe to the collection's own change events.
		/// </summary>
		public void UpdateDataSet(ObservableCollection<MealDayGroup> mealDayGroups)
		{
			this.mealDayGroups = mealDayGroups;

			// Refresh
			NotifyDataSetChanged();
		}

		public override int Count
		{
			get
			{
				return mealDayGroups.Count;
			}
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

			// Fetched on every call because recycled rows may still need it below to inflate extra
			// meal cards.
			LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

			if (convertView == null)
			{
				int resourceId = Resource.Layout.ListMealPlanCreatorDate;

				convertView = inflater.Inflate(resourceId, parent, false);

				viewHolder = new ViewHolder();

				viewHolder.mealViews = new List<View>();
				viewHolder.txtDate = convertView.FindViewById<TextView>(Resource.Id.txtDate);
				viewHolder.lnrMeals = convertView.FindViewById<LinearLayout>(Resource.Id.lnrMeals);

				// Subscribed only when the row is first inflated, so recycling adds no second
				// handler; the handler reads the date from the holder, which each bind overwrites.
				convertView.Drag += Date_Drag;

				convertView.Tag = viewHolder;
			}
			else
			{
				viewHolder = convertView.Tag as ViewHolder;
			}

			// Set listing
			MealDayGroup mealDayGroup = mealDayGroups[position];
			viewHolder.mealDayGroup = mealDayGroup;

			viewHolder.txtDate.Text = mealDayGroup.FormattedDate;
			viewHolder.txtDate.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(context, Resource.Color.AppBlackTextLight)));

			for (int i = 0; i < mealDayGroup.Meals.Count; i++)
			{
				SelectableObject<Meal> meal = mealDayGroup.Meals[i];

				View view;
				MealViewHolder inner;

				// Example: a recycled row that last showed 3 meals and now binds 2 reuses cards 0
				// and 1 here; binding 4 reuses three cards and inflates a fourth in the else
				// branch.
				if (i < viewHolder.mealViews.Count)
				{
					// Get view from existing meal view
					view = viewHolder.mealViews[i];
					view.Visibility = ViewStates.Visible;

					inner = view.Tag as MealViewHolder;
				}
				else 
				{
					// Add new meal view
					view = inflater.Inflate(Resource.Layout.ListMealPlanCreatorMealShort, null);
					viewHolder.mealViews.Add(view);

					view.Click += Meal_Click;
					view.LongClick += Meal_LongClick;

					inner = new MealViewHolder();

					view.Tag = inner;

					inner.txtMealType = view.FindViewById<TextView>(Resource.Id.txtMealType);
					inner.vwMealTypeCircle = view.FindViewById<View>(Resource.Id.vwMealTypeCircle);
					inner.txtTitle = view.FindViewById<TextView>(Resource.Id.txtTitle);
					inner.txtNotes = view.FindViewById<TextView>(Resource.Id.txtNotes);
					inner.txtChange = view.FindViewById<TextView>(Resource.Id.txtChange);
					// Pointing the Change label's Tag at the same holder lets TxtChange_Click
					// reach the meal from the label alone.
					inner.txtChange.Tag = inner;
					inner.txtChange.Click += TxtChange_Click;

					viewHolder.lnrMeals.AddView(view);
				}

				// Rebinding the holder's meal on each pass keeps the handlers pointed at the meal
				// now shown rather than the one the card was made for.
				inner.meal = meal;
				inner.txtMealType.Text = meal.Value.MealTypeName;
				var circleShape = new ShapeDrawable(new OvalShape());
				circleShape.Paint.Color = new Android.Graphics.Color(meal.Value.MealTypeColor.Red, meal.Value.MealTypeColor.Green, meal.Value.MealTypeColor.Blue);
				inner.vwMealTypeCircle.Background = circleShape;
				inner.txtTitle.Text = meal.Value.Title;
				inner.txtNotes.Text = meal.Value.Notes;
				inner.txtNotes.Visibility = !string.IsNullOrEmpty(meal.Value.Notes) ? ViewStates.Visible : ViewStates.Gone;
				inner.txtChange.Text = AppResources.App_Change;
			}

			// Walks back from the last child and hides every card past the day's meal count; with
			// 2 meals and 4 cards, children 3 and 2 become Gone but stay attached for reuse.
			for (int i = viewHolder.lnrMeals.ChildCount - 1; i >= mealDayGroup.Meals.Count; i--)
			{
				var child = viewHolder.lnrMeals.GetChildAt(i);
				child.Visibility = ViewStates.Gone;
			}

			return convertView;
		}

		private void TxtChange_Click(object sender, EventArgs e)
		{
			var texTView = sender as View;

			var viewHolder = texTView.Tag as MealViewHolder;

			changeMealHandler(viewHolder.meal);
		}

		private void Date_Drag(object sender, View.DragEventArgs e)
		{
			View target = (View)sender;
			var viewHolder = target.Tag as ViewHolder;

			dateDragHandler(target, e, viewHolder.mealDayGroup.Date);
		}

		private void Meal_Click(object sender, EventArgs e)
		{
			var viewHolder = (sender as View).Tag as MealViewHolder;

			mealClickedHandler(viewHolder.meal);
		}

		private void Meal_LongClick(object sender, View.LongClickEventArgs e)
		{
			View target = (View)sender;

			// IsShown is false for cards hidden by the loop in GetView or inside a hidden parent,
			// so those neither vibrate nor fire the handler.
			if (target.IsShown)
			{
				target.PerformHapticFeedback(FeedbackConstants.LongPress, FeedbackFlags.IgnoreGlobalSetting);

				var viewHolder = target.Tag as MealViewHolder;

				mealLongClickedHandler(target, viewHolder.meal.Value);
			}
		}

		private class ViewHolder : Java.Lang.Object
		{
			public MealDayGroup mealDayGroup;

			public TextView txtDate;
			public LinearLayout lnrMeals;

			public List<View> mealViews;
		}

		private class MealViewHolder : Java.Lang.Object
		{
			public SelectableObject<Meal> meal;

			public TextView txtMealType;
			public View vwMealTypeCircle;
			public TextView txtTitle;
			public TextView txtNotes;
			public TextView txtChange;
		}
	}
}
