/*
 * Feeds the shared recent-search collection into a list adapter whose rows each have a pin or an
 * unpin button. The collection is read live from RecentSearchCollection.Instance on every access,
 * so UpdateDataSet only has to request a redraw. Row views are recycled through a ViewHolder
 * stored in the view's Tag. The click handlers are wired once per inflated row; they find the
 * row's current search through that Tag and pass it to the callbacks supplied by the caller.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using System.Collections.ObjectModel;

namespace GarnoLio.Pages.Adapters;

public class RecentSearchesListAdapter : BaseAdapter
{
    private readonly Context context;
    private readonly Action<RecentSearch> pinHandler;
    private readonly Action<RecentSearch> unpinHandler;

    /// <summary>
    /// No copy is kept; Count and GetView always see the singleton's current contents.
    /// </summary>
    private ObservableCollection<RecentSearch> recentSearches => RecentSearchCollection.Instance.RecentSearches;

    public RecentSearchesListAdapter(Context context, Action<RecentSearch> pinHandler, Action<RecentSearch> unpinHandler)
    {
        this.context = context;
        this.pinHandler = pinHandler;
        this.unpinHandler = unpinHandler;
    }

    public void UpdateDataSet()
    {
        NotifyDataSetChanged();
    }

    public override int Count => recentSearches.Count;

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
        ViewHolder holder;
        if (convertView == null)
        {
            convertView = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.rowRecentSearch, parent, false);
            holder = new ViewHolder();
            holder.imgSearch = convertView.FindViewById<ImageView>(Resource.Id.img_search);
            holder.btnPin = convertView.FindViewById<ImageButton>(Resource.Id.btn_pin);
            holder.btnUnpin = convertView.FindViewById<ImageButton>(Resource.Id.btn_unpin);
            holder.txtDescription = convertView.FindViewById<TextView>(Resource.Id.txt_search);
            // Subscribed only when a row is first inflated, so a recycled row never gets duplicate
            // handlers; the handlers read the search at click time instead of capturing it.
            holder.btnPin.Click += btnPin_Click;
            holder.btnUnpin.Click += btnUnpin_Click;
            convertView.Tag = holder;
        }
        else
        {
            holder = convertView.Tag as ViewHolder;
        }

        RecentSearch recentSearch = recentSearches[position];
        // Refreshed on every bind so that a recycled row's buttons act on the search it now shows.
        holder.recentSearch = recentSearch;

        // Set images/icons to colour mode
        holder.imgSearch.SetColorFilter(AppTheme.Instance.ImageButtonColour);
        holder.txtDescription.Text = recentSearch.Description;
        // Exactly one of pin and unpin is visible: unpinned searches offer pin, pinned ones offer
        // unpin.
        holder.btnPin.Visibility = recentSearch.IsPinned ? ViewStates.Gone : ViewStates.Visible;
        ((ImageView)holder.btnPin).SetColorFilter(AppTheme.Instance.ImageButtonColour);
        // 128/255 is about 0.5, so the pin button is drawn half transparent while unpin stays
        // opaque.
        holder.btnPin.Alpha = 128f / 255f;
        holder.btnUnpin.Visibility = recentSearch.IsPinned ? ViewStates.Visible : ViewStates.Gone;
        ((ImageView)holder.btnUnpin).SetColorFilter(AppTheme.Instance.ImageButtonColour);

        return convertView;
    }

    private void btnPin_Click(object sender, EventArgs e)
    {
        // The button's direct parent must be the row root that carries the ViewHolder in its Tag;
        // deeper nesting would give a null holder here.
        RecentSearch recentSearch = ((((View)sender).Parent as View).Tag as ViewHolder).recentSearch;
        pinHandler(recentSearch);
    }

    private void btnUnpin_Click(object sender, EventArgs e)
    {
        RecentSearch recentSearch = ((((View)sender).Parent as View).Tag as ViewHolder).recentSearch;
        unpinHandler(recentSearch);
    }

    /// <summary>
    /// Derives from Java.Lang.Object because View.Tag only holds Java objects.
    /// </summary>
    private class ViewHolder : Java.Lang.Object
    {
        public RecentSearch recentSearch;
        public ImageView imgSearch;
        public ImageButton btnPin;
        public ImageButton btnUnpin;
        public TextView txtDescription;
    }
}
