/*
 * Abstract base for a photo that subclasses supply as byte arrays in scan, scaled and thumbnail
 * forms, tagged with a settable scan identifier.
 */
using GarnoLio.Core.Interface;

namespace GarnoLio.Core.DataModel
{
    public abstract class ScannablePhotoBase
    {
        public abstract byte[] GetPhotoForScan(object sender);

        public abstract byte[] GetScaledPhoto(object sender);

        public abstract byte[] GetThumbnail(object sender);

        public string ScanId { get; set; }
    }
}
