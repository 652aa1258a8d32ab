/*
 * Renders a list of search-filter buttons. Each button's text, colour and background come from its
 * RecipeSearchFilterItem callbacks, evaluated against the current AdvancedSearchQuery. The adapter
 * keeps both the query and the item list; UpdateDataSet swaps them and SetEnabled toggles every
 * button, and each call is followed by a full rebind. Clicks go from the view holder to the item's
 * ClickHandler, which receives the button view.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics.Drawable;
using AndroidX.RecyclerView.Widget;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Pages.Adapters;

public class RecipeSearchFilterItemsRecyclerListAdapter : RecyclerView.Adapter
{
    private readonly Context context;

    private AdvancedSearchQuery advancedSearchQuery;
    private List<RecipeSearchFilterItem> recipeSearchFilterItems;
    private bool isEnabled;

    public RecipeSearchFilterItemsRecyclerListAdapter(Context context, AdvancedSearchQuery advancedSearchQuery, List<RecipeSearchFilterItem> recipeSearchFilterItems)
    {
        this.context = context;
        this.advancedSearchQuery = advancedSearchQuery;
        this.recipeSearchFilterItems = recipeSearchFilterItems;
        // Buttons start clickable until SetEnabled(false) is called.
        isEnabled = true;
    }

    public void UpdateDataSet(AdvancedSearchQuery advancedSearchQuery, List<RecipeSearchFilterItem> recipeSearchFilterItems)
    {
        this.advancedSearchQuery = advancedSearchQuery;
        this.recipeSearchFilterItems = recipeSearchFilterItems;
        NotifyDataSetChanged();
    }

    public void SetEnabled(bool isEnabled)
    {
        this.isEnabled = isEnabled;
        // A rebind is needed so that the new enabled state and alpha reach the rows already on
        // screen.
        NotifyDataSetChanged();
    }

    public override int ItemCount => recipeSearchFilterItems.Count;

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.rowRecipeFilterItem, parent, false);
        RecyclerView.ViewHolder holder = new ItemViewHolder(itemView);
        return holder;
    }

    public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
    {
        ItemViewHolder holder = (ItemViewHolder)viewHolder;
        holder.recipeSearchFilterItem = recipeSearchFilterItems[position];
        
        holder.btnFilter.Enabled = isEnabled;
        holder.btnFilter.Alpha = isEnabled ? 1.0f : 0.5f;
        // A set filter gets dark green text and the highlighted background; an unset filter gets
        // dark blue text and the normal background.
        bool isFilterSet = holder.recipeSearchFilterItem.IsSet(advancedSearchQuery);
        Color textColour = new Color(ContextCompat.GetColor(context, isFilterSet ? Resource.Color.darkGreen : Resource.Color.darkBlue));
        holder.btnFilter.Text = holder.recipeSearchFilterItem.Description(advancedSearchQuery);
        holder.btnFilter.SetTextColor(textColour);
        holder.btnFilter.SetBackgroundResource(isFilterSet ? Resource.Drawable.button_highlighted_rounded : Resource.Drawable.button_normal_rounded);

        // Only the right-hand drawable (index 2) is tinted to match the text colour; the other
        // three are put back unchanged.
        Drawable[] drawables = holder.btnFilter.GetCompoundDrawables(); // left, top, right, bottom
        // Wrapping yields a drawable that DrawableCompat can tint.
        Drawable wrappedDrawable = DrawableCompat.Wrap(drawables[2]);
        DrawableCompat.SetTint(wrappedDrawable, textColour);
        holder.btnFilter.SetCompoundDrawablesWithIntrinsicBounds(drawables[0], drawables[1], wrappedDrawable, drawables[3]);
    }

    public class ItemViewHolder : RecyclerView.ViewHolder
    {
        public View itemView;
        public RecipeSearchFilterItem recipeSearchFilterItem;
        public TextView txtDescription;
        public Button btnFilter;

        public ItemViewHolder(View itemView) : base(itemView)
        {
            this.itemView = itemView;

            btnFilter = itemView.FindViewById<Button>(Resource.Id.btn_recipeFilterItem_filter);

            // Subscribed once per holder. The handler reads recipeSearchFilterItem at click time,
            // and OnBindViewHolder replaces it, so a recycled holder acts on its current item.
            btnFilter.Click += BtnFilter_Click;
        }

        #region UI Event Handlers

        private void BtnFilter_Click(object sender, EventArgs e)
        {
            // Items without a ClickHandler ignore clicks.
            if (recipeSearchFilterItem.ClickHandler != null)
            {
                recipeSearchFilterItem.ClickHandler(btnFilter);
            }
        }

        #endregion
    }
}

/// <summary>
/// Describes one filter through callbacks over an AdvancedSearchQuery, so the adapter can show the
/// filter's state without knowing which query field it covers.
/// </summary>
public class RecipeSearchFilterItem
{
    public int DefaultPosition { get; set; }
    public Func<AdvancedSearchQuery, bool> IsSet;
    public Func<AdvancedSearchQuery, string> Description;
    /// <summary>
    /// The constructor does not set this, so it stays null unless assigned afterwards.
    /// </summary>
    public Func<AdvancedSearchQuery, string> SetTitle;
    public Action<View> ClickHandler;

    public RecipeSearchFilterItem(int defaultPosition, Func<AdvancedSearchQuery, bool> isSet, Func<AdvancedSearchQuery, string> description, Action<View> clickHandler)
    {
        this.DefaultPosition = defaultPosition;
        this.IsSet = isSet;
        this.Description = description;
        this.ClickHandler = clickHandler;
    }
}
