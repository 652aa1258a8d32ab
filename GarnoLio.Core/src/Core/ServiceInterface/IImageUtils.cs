using System.IO;
using System.Threading.Tasks;

namespace GarnoLio.Core.ServiceInterface
{
    /// <summary>
    /// The platform's image decoding and scaling; scaled images come back as JPEG bytes no wider or
    /// higher than maxWidthHeight.
    /// </summary>
    public interface IImageUtils
    {
        /// <summary>
        /// The platform's picture shown in lists for a recipe without a photo; null on a platform
        /// that has none.
        /// </summary>
        object DefaultSmallRecipeImage => null;

        /// <summary>
        /// The platform's picture shown on a recipe's page when it has no photo; null on a
        /// platform that has none.
        /// </summary>
        object DefaultLargeRecipeImage => null;

        Task<byte[]> GetScaledImageFromStream(Stream ms, int maxWidthHeight);

        byte[] GetScaledImageFromBytes(byte[] data, int maxWidthHeight);

        Task<byte[]> GetScaledImageFromUri(string uri, int maxWidthHeight);

        Task<byte[]> GetScaledImageFromUri(string uri, int maxWidthHeight, bool continueOnCaptureContext);

        Task<byte[]> GetImageBytesFromUri(string uri, bool continueOnCaptureContext = true);

        /// <summary>
        /// The bytes of one of the cover page photos the app ships, by its file name.
        /// </summary>
        Task<byte[]> GetCookbookCoverPagePhotoData(string filename);

        Task<byte[]> GetCookbookCoverPagePhotoThumbnailData(byte[] photo, int maxWidthHeight);
    }
}
