/*
 * RecyclerView adapter that shows a thumbnail for each ScannablePhoto in a collection and reports
 * taps by position. OnCreateViewHolder wires each holder's selection event to the constructor
 * callback, and OnBindViewHolder decodes a thumbnail from the photo's URI on every bind.
 * UpdateDataSet swaps the whole collection and rebinds every item.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Graphics;
using Android.Content;
using GarnoLio.Common;
using System.Collections.ObjectModel;
using GarnoLio.DataModel;

namespace GarnoLio.Pages.Adapters
{
    public class ScannablePhotosRecyclerListAdapter : RecyclerView.Adapter
    {
        private readonly Context context;

        private ObservableCollection<ScannablePhoto> scannablePhotos;
        Action<int> onScannablePhotoSelected;

        public ScannablePhotosRecyclerListAdapter(Context context, ObservableCollection<ScannablePhoto> scannablePhotos, Action<int> onScannablePhotoSelected)
        {
            this.context = context;
            this.scannablePhotos = scannablePhotos;
            this.onScannablePhotoSelected = onScannablePhotoSelected;
        }

        public void UpdateDataSet(ObservableCollection<ScannablePhoto> scannablePhotos)
        {
            this.scannablePhotos = scannablePhotos;
            // The collection is only stored, not observed, so changes made to it after this call
            // are shown only after another notify.
            NotifyDataSetChanged();
        }

        public override int ItemCount => scannablePhotos.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.scannable_photos_list_thumbnail_cell, parent, false);

            var viewHolder = new ItemViewHolder(itemView);
            viewHolder.ScannablePhotoSelectedEvent += ScannablePhotoSelected;
            return viewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder viewHolder, int position)
        {
            var itemViewHolder = viewHolder as ItemViewHolder;

            var scannablePhoto = scannablePhotos[position];
            itemViewHolder.scannablePhoto = scannablePhoto;

            // GetThumbnail applies the photo's Rotate value, so the image is set below with
            // rotation 0 to avoid rotating twice.
            var data = scannablePhoto.GetThumbnail(context);
            ImageUtils.SetImageViewBitmapFromData(itemViewHolder.ImgPhoto, data, 0, Bitmap.Config.Rgb565);
        }

        private void ScannablePhotoSelected(int pos)
        {
            onScannablePhotoSelected(pos);
        }

        public class ItemViewHolder : RecyclerView.ViewHolder
        {
            public View itemView;
            public ScannablePhoto scannablePhoto;
            public Android.Widget.ImageView ImgPhoto;

            public ScannablePhotoSelected ScannablePhotoSelectedEvent;

            public ItemViewHolder(View itemView) : base(itemView)
            {
                this.itemView = itemView;

                ImgPhoto = itemView.FindViewById<Android.Widget.ImageView>(Resource.Id.imgPhoto);
                ImgPhoto.Click += ImgPhoto_Click;
            }

            /// <summary>
            /// Reports AdapterPosition at click time rather than the position at bind, so the index
            /// stays current after items move.
            /// </summary>
            private void ImgPhoto_Click(object sender, EventArgs e)
            {
                if (ScannablePhotoSelectedEvent != null)
                {
                    ScannablePhotoSelectedEvent(this.AdapterPosition);
                }
            }

            public delegate void ScannablePhotoSelected(int pos);
        }
    }
}
