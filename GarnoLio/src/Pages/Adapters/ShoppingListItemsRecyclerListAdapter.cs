using System;
using System.Collections.ObjectModel;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;

using Android.Content;
using Android.Graphics;

using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;

namespace GarnoLio.Pages.Adapters
{
	/// <summary>
	/// RecyclerView adapter for a shopping list that mixes checkable items with title rows. It
	/// supports drag reordering through IItemTouchHelperAdapter, and the list it holds is reordered
	/// in place while dragging.
	/// </summary>
	public class ShoppingListItemsRecyclerListAdapter : RecyclerView.Adapter, IItemTouchHelperAdapter
	{
		private readonly Context context;
		private IItemMoved itemMoved;
		private ObservableCollection<IShoppingListDisplayItem> list;
		private Action<ShoppingListDisplayItem, bool> itemCheckedHandler;
		private Action<ShoppingListDisplayItem> editItemHandler;

		public ShoppingListItemsRecyclerListAdapter(
			Context context,
			IItemMoved itemMoved,
			ObservableCollection<IShoppingListDisplayItem> list,
			Action<ShoppingListDisplayItem, bool> itemCheckedHandler,
			Action<ShoppingListDisplayItem> editItemHandler)
		{
			this.context = context;
			this.itemMoved = itemMoved;
			this.list = list;
			this.itemCheckedHandler = itemCheckedHandler;
			this.editItemHandler = editItemHandler;
		}

		/// <summary>
		/// Replaces the backing collection and redraws every row. The old collection is no longer
		/// referenced.
		/// </summary>
		public void UpdateDataSet(ObservableCollection<IShoppingListDisplayItem> list)
		{
			this.list = list;
			this.NotifyDataSetChanged();
		}

		public override int ItemCount
		{
			get { return this.list.Count; }
		}

		/// <summary>
		/// Click handlers are wired once per holder, not per bind. Binding again therefore never
		/// stacks handlers; each click is resolved to the holder's current position instead.
		/// </summary>
		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			ItemViewHolder viewHolder = new ItemViewHolder(
				LayoutInflater.From(parent.Context).Inflate(
					Resource.Layout.cell_shopping_list_items_recycler_view_item,
					parent,
					false));

			viewHolder.ItemCheckedEvent += this.cbkShoppingListItem_Click;
			viewHolder.EditItemEvent += this.BtnEditItem_Click;

			return viewHolder;
		}

		/// <summary>
		/// Rows are recycled between both kinds of item, so each branch must set the visibility of
		/// every child view. Otherwise a title row could keep an item's check box, or the reverse.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
		{
			ItemViewHolder itemViewHolder = (ItemViewHolder)viewHolder;
			IShoppingListDisplayItem item = this.list[position];
			itemViewHolder.shoppingListDisplayItem = item;

			if (item is ShoppingListDisplayItem listItem)
			{
				// The check box can be modified without triggering the click event handler
				itemViewHolder.cbkShoppingListItem.Visibility = ViewStates.Visible;
				itemViewHolder.cbkShoppingListItem.Checked = listItem.IsChecked;
				// This skips the check animation, so a recycled row shows the bound state at once
				// instead of animating from the previous item's state.
				itemViewHolder.cbkShoppingListItem.JumpDrawablesToCurrentState();

				itemViewHolder.txtName.Visibility = ViewStates.Visible;
				itemViewHolder.txtName.Text = item.Name;

				if (listItem.IsChecked)
				{
					itemViewHolder.txtName.Enabled = false;
					itemViewHolder.txtName.PaintFlags |= PaintFlags.StrikeThruText;
				}
				else
				{
					itemViewHolder.txtName.Enabled = true;
					// PaintFlags carries other flags too, so only the strike-through bit is set or
					// cleared.
					itemViewHolder.txtName.PaintFlags &= ~PaintFlags.StrikeThruText;
				}

				itemViewHolder.btnEditItem.Visibility = ViewStates.Visible;

				if (listItem.HasRecipeTitle)
				{
					itemViewHolder.txtRecipeTitle.Visibility = ViewStates.Visible;
					itemViewHolder.txtRecipeTitle.Text = listItem.RecipeTitle;

					if (listItem.IsChecked)
					{
						// A checked item's recipe title copies the name's colours, so both look
						// disabled together.
						itemViewHolder.txtRecipeTitle.SetTextColor(itemViewHolder.txtName.TextColors);
						itemViewHolder.txtRecipeTitle.Enabled = false;
					}
					else
					{
						itemViewHolder.txtRecipeTitle.SetTextColor(UI.ThemeAttributeColour(this.context.Theme, Resource.Attribute.textColourSecondary));
						itemViewHolder.txtRecipeTitle.Enabled = true;
					}
				}
				else
				{
					itemViewHolder.txtRecipeTitle.Visibility = ViewStates.Gone;
				}

				itemViewHolder.txtTitleName.Visibility = ViewStates.Gone;
			}
			else
			{
				itemViewHolder.cbkShoppingListItem.Visibility = ViewStates.Gone;
				itemViewHolder.txtName.Visibility = ViewStates.Gone;
				itemViewHolder.btnEditItem.Visibility = ViewStates.Gone;
				itemViewHolder.txtRecipeTitle.Visibility = ViewStates.Gone;

				itemViewHolder.txtTitleName.Visibility = ViewStates.Visible;
				itemViewHolder.txtTitleName.Text = item.Name;
			}
		}

		#region IItemTouchHelperAdapter

		/// <summary>
		/// Called repeatedly during one drag, once per step over a neighbour. The collection is
		/// changed here, so later positions refer to the already reordered list. Example: dragging
		/// row 1 down two places gives the calls (1,2) and then (2,3).
		/// </summary>
		public bool OnItemMove(int from, int to)
		{
			IShoppingListDisplayItem fromItem = this.list[from];
			this.list.RemoveAt(from);
			this.list.Insert(to, fromItem);
			this.NotifyItemMoved(from, to);
			return true;
		}

		/// <summary>
		/// Called once when the drag ends, with the first start and last end positions. For the
		/// example above that is (1,3).
		/// </summary>
		public void OnItemMoved(int fromPosition, int toPosition)
		{
			this.itemMoved.Moved(fromPosition, toPosition);
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// The cast assumes the edit button is only clickable on ShoppingListDisplayItem rows.
		/// Binding hides it on title rows.
		/// </summary>
		private void BtnEditItem_Click(int pos)
		{
			this.editItemHandler((ShoppingListDisplayItem)this.list[pos]);
		}

		/// <summary>
		/// The type test ignores clicks that resolve to a title row.
		/// </summary>
		private void cbkShoppingListItem_Click(int pos, bool isChecked)
		{
			if (this.list[pos] is ShoppingListDisplayItem listItem)
			{
				this.itemCheckedHandler(listItem, isChecked);
			}
		}

		#endregion

		#region Helper classes

		public class ItemViewHolder : RecyclerView.ViewHolder, IItemTouchHelperViewHolder
		{
			public View itemView;
			public IShoppingListDisplayItem shoppingListDisplayItem;

			public CheckBox cbkShoppingListItem;
			public TextView txtName;
			public ImageButton btnEditItem;
			public TextView txtRecipeTitle;
			public TextView txtTitleName;

			public ItemChecked ItemCheckedEvent;
			public EditItem EditItemEvent;

			public ItemViewHolder(View itemView) : base(itemView)
			{
				this.itemView = itemView;

				// Setup the checkbox
				this.cbkShoppingListItem = itemView.FindViewById<CheckBox>(Resource.Id.cbkItemChecked);
				this.cbkShoppingListItem.Click += cbkShoppingListItem_Click;

				// Item name
				this.txtName = itemView.FindViewById<TextView>(Resource.Id.txtName);

				// Edit button
				this.btnEditItem = itemView.FindViewById<ImageButton>(Resource.Id.btnEditItem);
				this.btnEditItem.SetColorFilter(AppTheme.Instance.ImageButtonColour);
				// A fixed alpha of 50 out of 255, about 20% opacity, keeps the edit button faint.
				this.btnEditItem.Alpha = 50 / 255f;
				this.btnEditItem.Click += BtnEditItem_Click;

				// Recipe title
				this.txtRecipeTitle = itemView.FindViewById<TextView>(Resource.Id.txtRecipeTitle);

				// Title
				this.txtTitleName = itemView.FindViewById<TextView>(Resource.Id.txtTitleName);
			}

			#region Events

			public delegate void EditItem(int pos);

			private void BtnEditItem_Click(object sender, EventArgs e)
			{
				// AdapterPosition is negative, meaning no position, while a change is pending.
				// Clicks at that moment are dropped rather than indexing the list with a negative
				// position.
				int pos = this.AdapterPosition;
				if (pos >= 0 && this.EditItemEvent != null)
				{
					this.EditItemEvent(pos);
				}
			}

			public delegate void ItemChecked(int pos, bool isChecked);

			private void cbkShoppingListItem_Click(object sender, EventArgs e)
			{
				if (sender is CheckBox chk)
				{
					int pos = this.AdapterPosition;
					if (pos >= 0 && this.ItemCheckedEvent != null)
					{
						this.ItemCheckedEvent(pos, chk.Checked);
					}
				}
			}

			#endregion

			#region IItemTouchHelperViewHolder

			public void OnItemSelected()
			{
				this.itemView.SetBackgroundColor(AppTheme.Instance.DragItemBackgroundColour);
			}

			public void OnItemClear()
			{
				this.itemView.SetBackgroundColor(Color.Transparent);
			}

			#endregion
		}

		#endregion
	}

	/// <summary>
	/// Tracks a whole drag gesture: dragFrom keeps the first source position and dragTo the latest
	/// target. -1 means no drag has been recorded.
	/// </summary>
	public class ItemTouchHelperCallback : Android.Support.V7.Widget.Helper.ItemTouchHelper.Callback
	{
		private bool swipeEnabled;
		private IItemTouchHelperAdapter adapter;
		private bool dragEnabled = true;
		private int dragFrom = -1;
		private int dragTo = -1;

		public ItemTouchHelperCallback(IItemTouchHelperAdapter adapter)
		{
			this.adapter = adapter;
		}

		public override bool IsLongPressDragEnabled
		{
			get
			{
				return dragEnabled;
			}
		}

		public override bool IsItemViewSwipeEnabled
		{
			get
			{
				return swipeEnabled;
			}
		}

		/// <summary>
		/// Set {@code true} to enable dragging directly, {@code false} otherwise.
		/// </summary>
		/// <param name="longPressDragEnabled">enabled or not</param>
		public void SetLongPressDragEnabled(bool longPressDragEnabled)
		{
			this.dragEnabled = longPressDragEnabled;
		}

		/// <summary>
		/// Set {@code true} to enable swiping items, {@code false} otherwise.
		/// </summary>
		/// <param name="itemViewSwipeEnabled">enabled or not</param>
		public void SetItemViewSwipeEnabled(bool itemViewSwipeEnabled)
		{
			this.swipeEnabled = itemViewSwipeEnabled;
		}

		/// <summary>
		/// Defines the direction in which the ItemTouchHelper can detect the gestures.
		/// Implementation should call {@code makeMovementFlags} to define supported directions.
		/// </summary>
		/// <param name="recyclerView">The RecyclerView to which ItemTouchHelper is attached to</param>
		/// <param name="viewHolder">RecyclerView.ViewHolder for which the movement information is necessary</param>
		public override int GetMovementFlags(Android.Support.V7.Widget.RecyclerView recyclerView, Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder)
		{
			int dragFlags;
			int swipeFlags;

			// Swiping and dragging exclude each other: with swipe on, drag flags are zero.
			if (swipeEnabled)
			{
				dragFlags = 0;
				swipeFlags = Android.Support.V7.Widget.Helper.ItemTouchHelper.Left | Android.Support.V7.Widget.Helper.ItemTouchHelper.Right;
			}
			else
			{
				dragFlags = Android.Support.V7.Widget.Helper.ItemTouchHelper.Up | Android.Support.V7.Widget.Helper.ItemTouchHelper.Down;
				swipeFlags = Android.Support.V7.Widget.Helper.ItemTouchHelper.Start | Android.Support.V7.Widget.Helper.ItemTouchHelper.End;
			}

			return MakeMovementFlags(dragFlags, swipeFlags);
		}

		/// <summary>
		/// This is called when a ViewHolder is selected (eg. being dragged).
		/// </summary>
		/// <param name="viewHolder">The selected ViewHolder.</param>
		/// <param name="actionState">The type of action</param>
		public override void OnSelectedChanged(Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder, int actionState)
		{
			// A zero action state means nothing is selected. ClearView handles the end of the
			// interaction.
			if (actionState != 0)
			{
				if (viewHolder is IItemTouchHelperViewHolder it)
				{
					it.OnItemSelected();
				}
			}

			base.OnSelectedChanged(viewHolder, actionState);
		}

		/// <summary>
		/// Called when ItemTouchHelper wants to move the dragged item from its old position to
		/// the new position.
		/// </summary>
		/// <param name="recyclerView">The RecyclerView to which ItemTouchHelper is attached to.</param>
		/// <param name="source">The ViewHolder which is being dragged by the user.</param>
		/// <param name="target">The ViewHolder over which the currently active item is being dragged.</param>
		public override bool OnMove(Android.Support.V7.Widget.RecyclerView recyclerView, Android.Support.V7.Widget.RecyclerView.ViewHolder source, Android.Support.V7.Widget.RecyclerView.ViewHolder target)
		{
			// Moves are refused across different view types, so rows only trade places with rows
			// of the same type.
			if (source.ItemViewType != target.ItemViewType)
			{
				return false;
			}

			int from = source.AdapterPosition;
			int to = target.AdapterPosition;

			// Only the first move sets the origin. Later moves just advance the target.
			if (this.dragFrom == -1)
			{
				this.dragFrom = from;
			}

			this.dragTo = to;

			this.adapter.OnItemMove(from, to);
			return true;
		}

		/// <summary>
		/// Called by the ItemTouchHelper when the user interaction with an element is over and it also completed its animation.
		/// This is a good place to clear all changes on the View that was done in 
		/// onSelectedChanged(ViewHolder, int), onChildDraw(Canvas, RecyclerView, RecyclerView.ViewHolder, float, float, int, boolean) or onChildDrawOver(Canvas, RecyclerView, RecyclerView.ViewHolder, float, float, int, boolean).
		/// </summary>
		/// <param name="recyclerView">The RecyclerView which is controlled by the ItemTouchHelper.</param>
		/// <param name="viewHolder">The View that was interacted by the user.</param>
		public override void ClearView(Android.Support.V7.Widget.RecyclerView recyclerView, Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder)
		{
			base.ClearView(recyclerView, viewHolder);
			if (viewHolder is IItemTouchHelperViewHolder it)
			{
				it.OnItemClear();
			}

			// If the item moved, fire the event
			if (this.dragFrom != -1 && this.dragTo != -1 && this.dragFrom != this.dragTo)
			{
				this.adapter.OnItemMoved(this.dragFrom, this.dragTo);
			}

			// Reset the values
			this.dragFrom = -1;
			this.dragTo = -1;
		}

		/// <summary>
		/// Called when a ViewHolder is swiped by the user.
		/// </summary>
		/// <param name="viewHolder">The ViewHolder which has been swiped by the user.</param>
		public override void OnSwiped(Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder, int i)
		{
		}
	}
}
