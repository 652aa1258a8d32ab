/*
 * Binds a list of photo content URIs to recycler rows, each showing a thumbnail that is decoded
 * when the row is bound. The adapter holds the URI list. UpdateDataSet swaps that list and
 * triggers a full rebind. OnBindViewHolder opens each URI through the content resolver, scales it
 * to the thumbnail height using its EXIF rotation, and puts the resulting bitmap into the row's
 * image view.
 */
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using GarnoLio.Common;

namespace GarnoLio.Pages.Adapters;

public class CameraThumbnailsRecyclerListAdapter : RecyclerView.Adapter
{
    /// <summary>
    /// Height in dp; it is converted to pixels with UI.DPtoPx on every bind.
    /// </summary>
    private const int CameraThumbnailHeight = 75;

    private readonly Context context;
    private List<Android.Net.Uri> photoUris;

    public CameraThumbnailsRecyclerListAdapter(Context context, List<Android.Net.Uri> photoUris)
    {
        this.context = context;
        this.photoUris = photoUris;
    }

    public void UpdateDataSet(List<Android.Net.Uri> photoUris)
    {
        this.photoUris = photoUris;
        // The caller's list is kept by reference and every row is rebound, since no per-item
        // change information is passed.
        NotifyDataSetChanged();
    }

    public override int ItemCount => photoUris.Count;

    public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
    {
        View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.rowCameraThumbnail, parent, false);
        RecyclerView.ViewHolder holder = new ItemViewHolder(itemView);
        return holder;
    }

    public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
    {
        ItemViewHolder holder = (ItemViewHolder)viewHolder;
        Android.Net.Uri ph = photoUris[position];
        holder.photoUri = ph;

        // The descriptor is opened read-only and disposed when the method returns, so a decode
        // happens on every bind, including rebinds of recycled rows.
        using var pfd = context.ContentResolver.OpenFileDescriptor(ph, "r");
        byte[] scaled = ImageUtils.ScaleBitmap(pfd.FileDescriptor,
                                               UI.DPtoPx(CameraThumbnailHeight),
                                               MediaUtils.GetImageRotationFromUriExif(context, ph));
        // The EXIF rotation was already handed to the scaling step, so this call is given a
        // rotation of 0.
        ImageUtils.SetImageViewBitmapFromData(holder.ImgPhoto, scaled, 0, Bitmap.Config.Argb8888);
    }

    public class ItemViewHolder : RecyclerView.ViewHolder
    {
        public View itemView;
        public Android.Net.Uri photoUri;
        public ImageView ImgPhoto;
        public delegate void ScannablePhotoSelected(int pos);
        public ScannablePhotoSelected ScannablePhotoSelectedEvent;

        public ItemViewHolder(View itemView) : base(itemView)
        {
            this.itemView = itemView;
            this.ImgPhoto = itemView.FindViewById<ImageView>(Resource.Id.img_thumbnail);
        }
    }
}
