/*
 * Turns photos from file descriptors, resources, streams, byte arrays and URIs into scaled,
 * optionally rotated JPEG or PNG bytes, and decodes photo bytes straight into image views and menu
 * icons. Most public entry points choose a JPEG quality constant and a decode delegate, then call
 * ScaleBitmapUsingDecodeJpg or its PNG twin. Those read the image bounds first, set subsampling,
 * decode a second time and hand the bitmap to ScaleBitmapJpg or ScaleBitmapPng, which resize,
 * rotate and compress it. Target sizes come from Recipe.GetScaledImageSize. The two default recipe
 * images are instance state, filled only by CreateDefaultRecipeImages.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Content.Res;
using Android.Graphics;
using Android.Media;
using Android.Views;
using Android.Widget;
using Java.IO;
using GarnoLio.Core.ServiceInterface;
using GarnoLio.Core.DataModel;
using Android.Util;
using GarnoLio.Core.Common;

namespace GarnoLio.Common
{
    public class ImageUtils : IImageUtils
    {
        /// <summary>
        /// Both hold tinted Android bitmaps typed as object. The properties below return null until
        /// CreateDefaultRecipeImages has run, and each later call replaces them.
        /// </summary>
        object defaultSmallRecipeImage;
        object defaultLargeRecipeImage;

        // JPEG QUALITY reference at https://designshack.net/articles/graphics/jpeg-file-types-demystified-compression-quality-1-12/
        private const double RecipePhotoDefaultJpegQuality = 0.57; // (56% -> 57%) Good: Medium Compression and High Quality - simple and low-detail images
        /// <summary>
        /// Each quality is multiplied by 100 and cast to int before Compress, and the cast
        /// truncates. For 0.95 this gives 95, but 0.57 times 100 lands just under 57 in double
        /// arithmetic, so the 0.57 constants pass 56.
        /// </summary>
        private const double RecipePhotoScannngJpegQuality = 0.95; // (95) Better: Low Compression and High Quality - medium detail images with fine detail such as text

        /// <summary>
        /// Cover pages use the same two levels: high quality for the full page, medium for
        /// thumbnails built by ScaleBitmapForCookbookCoverPagePhotoThumbnail.
        /// </summary>
        private const double CookbookCoverPagePhotoJpegQuality = 0.95; // (95) Better: Low Compression and High Quality - medium detail images with fine detail such as text
        private const double CookbookCoverPagePhotoThumbnailJpegQuality = 0.57; // (56% -> 57%) Good: Medium Compression and High Quality - simple and low-detail images

        public object LogoImage => throw new NotSupportedException();
        public object DefaultSmallRecipeImage => defaultSmallRecipeImage;
        public object DefaultLargeRecipeImage => defaultLargeRecipeImage;

        /// <summary>
        /// Decodes the two bundled placeholder drawables and recolours each through TintImage, so
        /// they follow the given colour pair. The work runs synchronously, and the returned task is
        /// already complete.
        /// </summary>
        public Task CreateDefaultRecipeImages(PortableColor primaryColour, PortableColor secondaryColour)
        {
            var primaryColor = UI.ColorFromPortableColour(primaryColour);
            var secondaryColor = UI.ColorFromPortableColour(secondaryColour);

            defaultSmallRecipeImage = TintImage(BitmapFactory.DecodeResource(App.Current.Resources, Resource.Drawable.small_recipe_photo), primaryColor, secondaryColor);
            defaultLargeRecipeImage = TintImage(BitmapFactory.DecodeResource(App.Current.Resources, Resource.Drawable.default_recipe_photo), primaryColor, secondaryColor);
            return Task.FromResult(0);
        }

        public Task CreateLogoImage(PortableColor primaryColour, PortableColor secondaryColour)
        {
            throw new NotSupportedException();
        }

        public object BitmapImageFromBytes(byte[] bytes)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Uses the 0.95 quality so fine text in the photo survives compression. The pre-decode
        /// action is empty because BitmapFactory leaves a file descriptor's position unchanged, so
        /// the second decode needs no rewind.
        /// </summary>
        public static byte[] ScaleBitmapForScanning(FileDescriptor fileDescriptor, int maxWidthHeight, int rotate)
        {
            return ScaleBitmapUsingDecodeJpg(options => BitmapFactory.DecodeFileDescriptor(fileDescriptor, null, options),
                () => { }, maxWidthHeight, RecipePhotoScannngJpegQuality, rotate);
        }

        /// <summary>
        /// Works on an already decoded bitmap without rotation, and the caller's bitmap is not
        /// recycled.
        /// </summary>
        public static byte[] ScaleBitmapForScanning(Bitmap bitmap, int maxWidthHeight)
        {
            return ScaleBitmapFromBitmap(bitmap, maxWidthHeight, RecipePhotoScannngJpegQuality, 0);
        }

        /// <summary>
        /// The preview of a photo taken to be scanned, kept sharp enough to read its text.
        /// </summary>
        public static byte[] ScaleBitmapForMultipleCameraPhotoPreview(FileDescriptor fileDescriptor, int maxWidthHeight, int rotate)
        {
            // Identical to the file-descriptor ScaleBitmapForScanning: same decode and the same
            // 0.95 quality.
            return ScaleBitmapUsingDecodeJpg(options => BitmapFactory.DecodeFileDescriptor(fileDescriptor, null, options),
                () => { }, maxWidthHeight, RecipePhotoScannngJpegQuality, rotate);
        }

        public static byte[] ScaleBitmapForCookbookCoverPage(FileDescriptor fileDescriptor, int maxWidthHeight, int rotate)
        {
            return ScaleBitmapUsingDecodeJpg(options => BitmapFactory.DecodeFileDescriptor(fileDescriptor, null, options),
                () => { }, maxWidthHeight, CookbookCoverPagePhotoJpegQuality, rotate);
        }
        /// <summary>
        /// Reads a bundled resource by id rather than a file descriptor, at the medium thumbnail
        /// quality.
        /// </summary>
        public static byte[] ScaleBitmapForCookbookCoverPagePhotoThumbnail(Resources res, int id, int maxWidthHeight, int rotate)
        {
            return ScaleBitmapUsingDecodeJpg(options => BitmapFactory.DecodeResource(res, id, options),
                () => { }, maxWidthHeight, CookbookCoverPagePhotoThumbnailJpegQuality, rotate);
        }

        /// <summary>
        /// General recipe photos use the medium 0.57 quality.
        /// </summary>
        public static byte[] ScaleBitmap(FileDescriptor fileDescriptor, int maxWidthHeight, int rotate)
        {
            return ScaleBitmapUsingDecodeJpg(options => BitmapFactory.DecodeFileDescriptor(fileDescriptor, null, options),
                () => { }, maxWidthHeight, RecipePhotoDefaultJpegQuality, rotate);
        }

        public static byte[] ScaleBitmap(Bitmap bitmap, int maxWidthHeight)
        {
            return ScaleBitmapFromBitmap(bitmap, maxWidthHeight, RecipePhotoDefaultJpegQuality, 0);
        }

        /// <summary>
        /// Decodes the full photo at its original size. Recipe.GetScaledCroppedImageSize turns the
        /// requested clip rectangle into an adjusted crop rectangle and output size; the photo is
        /// then cropped, resized and compressed at the default recipe quality. Any exception,
        /// including one from a null photo, makes the result null.
        /// </summary>
        public static byte[] CropAndScaleBitmap(byte[] photo, int clipX, int clipY, int clipWidth, int clipHeight, int maxWidthHeight)
        {
            try
            {
                using (var options = new BitmapFactory.Options())
                {
                    // Bounds are not read separately, because a full decode also fills OutWidth
                    // and OutHeight, which the crop calculation needs.
                    options.InJustDecodeBounds = false;
                    using (var imageBitmap = BitmapFactory.DecodeByteArray(photo, 0, photo.Length, options))
                    {
                        Recipe.GetScaledCroppedImageSize(
                            options.OutWidth, options.OutHeight, clipX, clipY, clipWidth, clipHeight, maxWidthHeight,
                            out int adjustedClipX, out int adjustedClipY, out int adjustedClipWidth, out int adjustedClipHeight, out int adjustedScaledWidth, out int adjustedScaledHeight);

                        var croppedBitmap = Bitmap.CreateBitmap(imageBitmap, adjustedClipX, adjustedClipY, adjustedClipWidth, adjustedClipHeight);
                        // Passing false for filter means the resize samples without bilinear
                        // filtering.
                        var scaledBitmap = Bitmap.CreateScaledBitmap(croppedBitmap, adjustedScaledWidth, adjustedScaledHeight, false);

                        using (var memoryStream = new MemoryStream())
                        {
                            scaledBitmap.Compress(Bitmap.CompressFormat.Jpeg, (int)(RecipePhotoDefaultJpegQuality * 100), memoryStream);
                            // The source and scaled bitmaps are recycled once compressed, which
                            // frees their pixel memory before the bytes are returned.
                            imageBitmap.Recycle();
                            scaledBitmap.Recycle();
                            var scaledAndClippedPhotoBytes = memoryStream.ToArray();

                            return scaledAndClippedPhotoBytes;
                        }
                    }
                }
            }
            catch(Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The interface overload without the flag resumes on the captured context.
        /// </summary>
        async Task<byte[]> IImageUtils.GetScaledImageFromUri(string uri, int maxWidthHeight) => 
            await GetScaledImageFromUri(uri, maxWidthHeight, continueOnCaptureContext: true);

        async Task<byte[]> IImageUtils.GetScaledImageFromUri(string uri, int maxWidthHeight, bool continueOnCaptureContext) => 
            await GetScaledImageFromUri(uri, maxWidthHeight, continueOnCaptureContext).ConfigureAwait(continueOnCaptureContext);

        /// <summary>
        /// Data URIs are decoded locally, and anything else is downloaded. If the first download
        /// throws for any reason, the request is repeated once through AndroidClientHandler, which
        /// uses Android's own HTTP implementation. An error on that second try propagates to the
        /// caller.
        /// </summary>
        static async Task<byte[]> GetScaledImageFromUri(string uri, int maxWidthHeight, bool continueOnCaptureContext)
        {
            if (ImageUtilsCommon.IsDataUri(uri)) // data uri: data:image/jpeg;base64,BASE64STRING..
            {
                var playStoreDownloadedImage = ImageUtilsCommon.PhotoFromDataUri(uri);
                return await GetScaledImageFromUriStream(new MemoryStream(playStoreDownloadedImage), maxWidthHeight, continueOnCaptureContext).ConfigureAwait(continueOnCaptureContext);
            }

            try
            {
                using (var stream = await new HttpClient().GetStreamAsync(uri).ConfigureAwait(continueOnCaptureContext))
                    return await GetScaledImageFromUriStream(stream, maxWidthHeight, continueOnCaptureContext).ConfigureAwait(continueOnCaptureContext);
            }
            catch (Exception)
            {
                using (var stream = await new HttpClient(new Xamarin.Android.Net.AndroidClientHandler()).GetStreamAsync(uri).ConfigureAwait(continueOnCaptureContext))
                    return await GetScaledImageFromUriStream(stream, maxWidthHeight, continueOnCaptureContext).ConfigureAwait(continueOnCaptureContext);
            }
        }

        /// <summary>
        /// Copies the whole download into memory first, because scaling reads the data twice and a
        /// network stream cannot be rewound.
        /// </summary>
        static async Task<byte[]> GetScaledImageFromUriStream(Stream stream, int maxWidthHeight, bool continueOnCaptureContext)
        {
            using (var ms = new MemoryStream())
            {
                await stream.CopyToAsync(ms).ConfigureAwait(continueOnCaptureContext);
                return GetScaledImageFromStreamJpgInternal(ms, maxWidthHeight, RecipePhotoDefaultJpegQuality);
            }
        }

        /// <summary>
        /// Runs synchronously. The stream must be seekable because it is rewound twice, and the
        /// result is null when decoding fails.
        /// </summary>
        public async Task<byte[]> GetScaledImageFromStream(Stream ms, int maxWidthHeight)
        {
            await Task.FromResult(0); // to remove async warning, method must be async so extension methods can use as an async function
            return GetScaledImageFromStreamJpgInternal(ms, maxWidthHeight, RecipePhotoDefaultJpegQuality);
        }

        /// <summary>
        /// Rewinds before the bounds pass and passes a second rewind as the pre-decode action, so
        /// the full decode also starts from the first byte.
        /// </summary>
        static byte[] GetScaledImageFromStreamJpgInternal(Stream ms, int maxWidthHeight, double jpegQuality)
        {
            ms.Seek(0, SeekOrigin.Begin); // scaling algorithm requires twice asset reads, first to get size, second read for actual data
            return ScaleBitmapUsingDecodeJpg(options => BitmapFactory.DecodeStream(ms, null, options),
                () => ms.Seek(0, SeekOrigin.Begin), maxWidthHeight, jpegQuality, 0);
        }

        /// <summary>
        /// PNG twin of the JPEG helper: the same two reads, with lossless output and no quality
        /// setting.
        /// </summary>
        static byte[] GetScaledImageFromStreamPngInternal(Stream ms, int maxWidthHeight)
        {
            ms.Seek(0, SeekOrigin.Begin); // scaling algorithm requires twice asset reads, first to get size, second read for actual data
            return ScaleBitmapUsingDecodePng(options => BitmapFactory.DecodeStream(ms, null, options),
                () => ms.Seek(0, SeekOrigin.Begin), maxWidthHeight, 0);
        }

        /// <summary>
        /// Reads only the bounds, never the pixels. Returns true when Recipe.GetScaledImageSize
        /// gives back the image's own width and height, meaning scaling would leave it unchanged.
        /// </summary>
        public async Task<bool> IsImageWithinMaximumDimensions(Stream ms, int maxWidthHeight)
        {
            await Task.FromResult(0); // to remove async warning, method must be async so extension methods can use as an async function
            ms.Seek(0, SeekOrigin.Begin); // scaling algorithm requires twice asset reads, first to get size, second read for actual data
            using (var options = new BitmapFactory.Options())
            {
                options.InJustDecodeBounds = true;
                BitmapFactory.DecodeStream(ms, null, options);
                Recipe.GetScaledImageSize(options.OutWidth, options.OutHeight, maxWidthHeight, out int scaledWidth, out int scaledHeight);
                return (scaledWidth == options.OutWidth && scaledHeight == options.OutHeight);
            }
        }
        /// <summary>
        /// Reads bounds only and returns (width, height). BitmapFactory sets these to -1 when the
        /// bytes cannot be decoded.
        /// </summary>
        public static Tuple<int, int> GetImageDimensions(byte[] photo)
        {
            using (var options = new BitmapFactory.Options())
            {
                options.InJustDecodeBounds = true;
                BitmapFactory.DecodeByteArray(photo, 0, photo.Length, options);
                return new Tuple<int, int>(options.OutWidth, options.OutHeight);
            }
        }

        /// <summary>
        /// Decodes in two passes. The first call, with InJustDecodeBounds set, only fills OutWidth
        /// and OutHeight; the second decodes pixels, subsampled when both sides exceed
        /// maxWidthHeight. For a 4000x3000 photo and a maxWidthHeight of 1000, InSampleSize is
        /// 3000/1000 = 3, InDensity is 3000/3 = 1000 and InTargetDensity is 1000, so the density
        /// ratio is 1 and only subsampling shrinks the decode. A 4000x800 photo decodes at full
        /// size, because its short side is within the limit. Any exception yields null.
        /// </summary>
        static byte[] ScaleBitmapUsingDecodeJpg(Func<BitmapFactory.Options, Bitmap> decodeMethod, Action preDecodeMethod, int maxWidthHeight, double jpegQuality, int rotate)
        {
            try
            {
                using (var newOptions = new BitmapFactory.Options())
                {
                    newOptions.InJustDecodeBounds = true;
                    decodeMethod(newOptions);
                    Recipe.GetScaledImageSize(newOptions.OutWidth, newOptions.OutHeight, maxWidthHeight, out int scaledWidth, out int scaledHeight);

                    newOptions.InJustDecodeBounds = false;
                    if (newOptions.OutWidth > maxWidthHeight && newOptions.OutHeight > maxWidthHeight)
                    {
                        newOptions.InSampleSize = Math.Min(newOptions.OutWidth, newOptions.OutHeight) / maxWidthHeight;
                        newOptions.InDensity = Math.Min(newOptions.OutHeight, newOptions.OutWidth) / newOptions.InSampleSize;
                        newOptions.InTargetDensity = maxWidthHeight;
                    }
                    // Lets stream-based callers rewind between the bounds pass and the pixel pass.
                    // File-descriptor and resource callers pass an empty action.
                    preDecodeMethod();
                    using (var smallerBitmap = decodeMethod(newOptions))
                    {
                        // RecycleInput lets ExtractThumbnail free the intermediate decoded bitmap
                        // once the thumbnail exists.
                        return ScaleBitmapJpg(smallerBitmap, scaledWidth, scaledHeight, jpegQuality, rotate, ThumnailExtractOptions.RecycleInput);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Uses the same two-pass decode and subsampling as ScaleBitmapUsingDecodeJpg, but ends in
        /// PNG compression.
        /// </summary>
        static byte[] ScaleBitmapUsingDecodePng(Func<BitmapFactory.Options, Bitmap> decodeMethod, Action preDecodeMethod, int maxWidthHeight, int rotate)
        {
            try
            {
                using (var newOptions = new BitmapFactory.Options())
                {
                    newOptions.InJustDecodeBounds = true;
                    decodeMethod(newOptions);
                    Recipe.GetScaledImageSize(newOptions.OutWidth, newOptions.OutHeight, maxWidthHeight, out int scaledWidth, out int scaledHeight);

                    newOptions.InJustDecodeBounds = false;
                    if (newOptions.OutWidth > maxWidthHeight && newOptions.OutHeight > maxWidthHeight)
                    {
                        newOptions.InSampleSize = Math.Min(newOptions.OutWidth, newOptions.OutHeight) / maxWidthHeight;
                        newOptions.InDensity = Math.Min(newOptions.OutHeight, newOptions.OutWidth) / newOptions.InSampleSize;
                        newOptions.InTargetDensity = maxWidthHeight;
                    }
                    preDecodeMethod();
                    using (var smallerBitmap = decodeMethod(newOptions))
                    {
                        return ScaleBitmapPng(smallerBitmap, scaledWidth, scaledHeight, rotate, ThumnailExtractOptions.RecycleInput);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Skips decoding, because the target size comes from the bitmap's current dimensions.
        /// ThumnailExtractOptions.None keeps the caller's bitmap usable afterwards. Returns null on
        /// any exception.
        /// </summary>
        static byte[] ScaleBitmapFromBitmap(Bitmap bitmap, int maxWidthHeight, double jpegQuality, int rotate)
        {
            try
            {
                GarnoLio.Core.DataModel.Recipe.GetScaledImageSize(bitmap.Width, bitmap.Height, maxWidthHeight, out int scaledWidth, out int scaledHeight);
                return ScaleBitmapJpg(bitmap, scaledWidth, scaledHeight, jpegQuality, rotate, ThumnailExtractOptions.None);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// ExtractThumbnail scales and centre-crops the input to exactly scaledWidth by
        /// scaledHeight. The matrix then rotates the result by rotate degrees, with filtering on,
        /// so a 90 or 270 rotation swaps the sides: 800x600 becomes 600x800. Both intermediate
        /// bitmaps are recycled after compression.
        /// </summary>
        static byte[] ScaleBitmapJpg(Bitmap scaledBitmap, int scaledWidth, int scaledHeight, double jpegQuality, int rotate, ThumnailExtractOptions thumnailExtractOptions)
        {
            using (var bitmap1 = ThumbnailUtils.ExtractThumbnail(scaledBitmap, scaledWidth, scaledHeight, thumnailExtractOptions))
            {
                var matrix = new Matrix();
                matrix.PostRotate(rotate);
                var bitmap2 = Bitmap.CreateBitmap(bitmap1, 0, 0, scaledWidth, scaledHeight, matrix, true);

                using (var memoryStream = new MemoryStream())
                {
                    bitmap2.Compress(Bitmap.CompressFormat.Jpeg, (int)(jpegQuality * 100), memoryStream);
                    bitmap1.Recycle();
                    bitmap2.Recycle();
                    var scaledAndClippedPhotoBytes = memoryStream.ToArray();

                    return scaledAndClippedPhotoBytes;
                }
            }
        }

        /// <summary>
        /// Follows the same steps as ScaleBitmapJpg but writes lossless PNG, for which Android
        /// ignores the quality argument of 100.
        /// </summary>
        static byte[] ScaleBitmapPng(Bitmap scaledBitmap, int scaledWidth, int scaledHeight, int rotate, ThumnailExtractOptions thumnailExtractOptions)
        {
            using (var bitmap1 = ThumbnailUtils.ExtractThumbnail(scaledBitmap, scaledWidth, scaledHeight, thumnailExtractOptions))
            {
                var matrix = new Matrix();
                matrix.PostRotate(rotate);
                var bitmap2 = Bitmap.CreateBitmap(bitmap1, 0, 0, scaledWidth, scaledHeight, matrix, true);

                using (var memoryStream = new MemoryStream())
                {
                    bitmap2.Compress(Bitmap.CompressFormat.Png, 100, memoryStream);
                    bitmap1.Recycle();
                    bitmap2.Recycle();
                    var scaledAndClippedPhotoBytes = memoryStream.ToArray();

                    return scaledAndClippedPhotoBytes;
                }
            }
        }

        /// <summary>
        /// Fills the new canvas with the secondary colour, then draws the source through a SrcIn
        /// colour filter. The filter replaces every pixel's colour with the primary colour while
        /// keeping the source's alpha. Opaque parts of the drawable come out in the primary colour,
        /// and transparent parts show the secondary background.
        /// </summary>
        static Bitmap TintImage(Bitmap bitmap, Color primaryColor, Color secondaryColor)
        {
            var paint = new Paint();
            Bitmap result = Bitmap.CreateBitmap(bitmap.Width, bitmap.Height, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(result);
            canvas.DrawColor(secondaryColor);
            paint.SetColorFilter(new PorterDuffColorFilter(primaryColor, PorterDuff.Mode.SrcIn));
            canvas.DrawBitmap(bitmap, 0, 0, paint);
            return result;
        }

        /// <summary>
        /// Reads the bounds first, then decodes in the requested pixel config, downsampled by the
        /// ratio of the short side to displayPhotoSizePixels. For a 3000x2000 photo and a display
        /// size of 500, InSampleSize is 4 and InDensity is 2000/4 = 500, so the density ratio is 1.
        /// A display size of 0 or less skips sampling and decodes at full size.
        /// </summary>
        public static void SetImageViewBitmapFromData(ImageView imageView, byte[] photo, int displayPhotoSizePixels, Bitmap.Config bitmapConfig)
        {
            using (var options = new BitmapFactory.Options())
            {
                options.InJustDecodeBounds = true;
                BitmapFactory.DecodeByteArray(photo, 0, photo.Length, options);
                options.InJustDecodeBounds = false;
                options.InPreferredConfig = bitmapConfig;

                if(displayPhotoSizePixels > 0)
                {
                    options.InSampleSize = Math.Min(options.OutWidth, options.OutHeight) / displayPhotoSizePixels;
                    // A display size larger than the short side makes the division 0. Density is
                    // then left unset, the photo decodes unsampled, and the zero is never used as
                    // a divisor.
                    if (options.InSampleSize > 0)
                    {
                        options.InDensity = Math.Min(options.OutHeight, options.OutWidth) / options.InSampleSize;
                        options.InTargetDensity = displayPhotoSizePixels;
                    }
                }

                using (var imageBitmap = BitmapFactory.DecodeByteArray(photo, 0, photo.Length, options))
                    imageView.SetImageBitmap(imageBitmap);
            }
        }

        /// <summary>
        /// Uses the same sampling as SetImageViewBitmapFromData but without the positive check, so
        /// displayPhotoSizePixels must be nonzero because it is divided by. The decoded bitmap is
        /// wrapped in a BitmapDrawable tied to the given resources.
        /// </summary>
        public static void SetMenuItemIcon(IMenuItem menuItem, Resources resources, byte[] photo, int displayPhotoSizePixels, Bitmap.Config bitmapConfig)
        {
            using (var options = new BitmapFactory.Options())
            {
                options.InJustDecodeBounds = true;
                BitmapFactory.DecodeByteArray(photo, 0, photo.Length, options);
                options.InJustDecodeBounds = false;
                options.InPreferredConfig = bitmapConfig;
                options.InSampleSize = Math.Min(options.OutWidth, options.OutHeight) / displayPhotoSizePixels;
                if (options.InSampleSize > 0)
                {
                    options.InDensity = Math.Min(options.OutHeight, options.OutWidth) / options.InSampleSize;
                    options.InTargetDensity = displayPhotoSizePixels;
                }
                using (Bitmap bitmap = BitmapFactory.DecodeByteArray(photo, 0, photo.Length, options))
                    menuItem.SetIcon(new Android.Graphics.Drawables.BitmapDrawable(resources, bitmap));
            }
        }

        public Task<byte[]> GetImageBytesFromUri(string uri, bool continueOnCaptureContext)
        {
            return null;
        }

        /// <summary>
        /// Wraps the bytes in a MemoryStream, which can be rewound, so the two-pass stream decode
        /// works. The result is null when the bytes cannot be decoded.
        /// </summary>
        public byte[] GetScaledImageFromBytes(byte[] data, int maxWidthHeight)
        {
            return GetScaledImageFromStreamJpgInternal(new MemoryStream(data), maxWidthHeight, RecipePhotoDefaultJpegQuality);
        }

        /// <summary>
        /// Data detected as PNG stays PNG through the lossless path. Anything else is re-encoded as
        /// JPEG at the thumbnail quality.
        /// </summary>
        public static byte[] ScaleBitmapForCookbookCoverPagePhotoThumbnail(byte[] data, int maxWidthHeight)
        {
            var ms = new MemoryStream(data);

            if (!data.IsPngImage())
                return GetScaledImageFromStreamJpgInternal(ms, maxWidthHeight, CookbookCoverPagePhotoThumbnailJpegQuality);
            else
                return GetScaledImageFromStreamPngInternal(ms, maxWidthHeight);
        }

        /// <summary>
        /// Looks up a drawable by the file name's lower-cased stem, so 'Sunset.JPG' maps to the
        /// drawable named 'sunset'. GetIdentifier returns 0 when no such drawable exists.
        /// </summary>
        static int CookbookCoverPagePhotoResourceId(string filename)
        {
            return App.Current.Resources.GetIdentifier(System.IO.Path.GetFileNameWithoutExtension(filename).ToLower(), "drawable", Android.App.Application.Context.PackageName);
        }

        /// <summary>
        /// Returns the resource's bytes unchanged, with no scaling or re-encoding.
        /// </summary>
        public static byte[] GetCookbookCoverPagePhoto(string filename)
        {
            var imageStream = App.Current.Resources.OpenRawResource(CookbookCoverPagePhotoResourceId(filename));
            using (var memoryStream = new MemoryStream())
            {
                imageStream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Runs synchronously on the calling thread, and the already-completed task only satisfies
        /// the async signature.
        /// </summary>
        public async Task<byte[]> GetCookbookCoverPagePhotoData(string filename)
        {
            await Task.FromResult(0);
            return GetCookbookCoverPagePhoto(filename);
        }

        public async Task<byte[]> GetCookbookCoverPagePhotoThumbnailData(byte[] photo, int maxWidthHeight)
        {
            await Task.FromResult(0);
            return ScaleBitmapForCookbookCoverPagePhotoThumbnail(photo, maxWidthHeight);
        }
    }
}
