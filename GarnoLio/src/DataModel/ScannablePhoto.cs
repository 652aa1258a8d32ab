/*
 * Android implementation of ScannablePhotoBase that points at an image through a content URI plus
 * a rotation. UriString is the serialized form of the URI, which is excluded from data contract
 * serialization. Each image method opens the URI read-only through the sender, which must be a
 * Context, and passes the descriptor to ImageUtils with a size and the stored rotation.
 */
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using System.Runtime.Serialization;
using Android.Net;
using Android.Content;

namespace GarnoLio.DataModel
{
    public class ScannablePhoto : ScannablePhotoBase
    {
        [IgnoreDataMember]
        public Android.Net.Uri? Uri { set; get; }
        public int Rotate { get; set; }

        /// <summary>
        /// Setting this parses the string back into Uri, which is how a deserialized instance gets
        /// its URI back.
        /// </summary>
        public string UriString
        {
            get
            {
                return Uri.ToString();
            }
            set
            {
                Uri = Android.Net.Uri.Parse(value);
            }
        }

        public override byte[] GetPhotoForScan(object sender)
        {
            // The using block closes the descriptor once scaling returns.
            using (var pfd = ((Context)sender).ContentResolver.OpenFileDescriptor(Uri, "r"))
                return ImageUtils.ScaleBitmapForScanning(pfd.FileDescriptor, 2000, Rotate);
        }

        public override byte[] GetScaledPhoto(object sender)
        {
            using (var pfd = ((Context)sender).ContentResolver.OpenFileDescriptor(Uri, "r"))
                return ImageUtils.ScaleBitmap(pfd.FileDescriptor, 960, Rotate);
        }

        public override byte[] GetThumbnail(object sender)
        {
            using (var pfd = ((Context)sender).ContentResolver.OpenFileDescriptor(Uri, "r"))
                return ImageUtils.ScaleBitmapForScanning(pfd.FileDescriptor, UI.DPtoPx(150), Rotate);
        }
    }
}
