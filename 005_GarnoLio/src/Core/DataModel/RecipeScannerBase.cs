using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// The part of a photo or PDF page the user marks for a scan: four corner points dragged on the
    /// shown image, the rectangle around them, and which parts of the recipe are scanned already.
    /// Each platform says how big its touch targets are and how it crops the photo.
    /// </summary>
    public abstract class RecipeScannerBase : RecipeScannerOrAddFromTextBase
    {
        /// <summary>
        /// A corner of the marked area, in the coordinates of the shown image.
        /// </summary>
        public class CornerPoint
        {
            public double X { get; set; }

            public double Y { get; set; }
        }

        public ScanPageMode ScanPageMode { get; set; }

        public int PdfPageNumber { get; set; }

        public string ScanId { get; set; }

        public byte[] Photo { get; set; }

        public byte[] ScaledPhoto { get; set; }

        public double PhotoWidth { get; set; }

        public double PhotoHeight { get; set; }

        /// <summary>
        /// Top left, top right, bottom right, bottom left.
        /// </summary>
        public CornerPoint[] CornerPoints { get; } = Enumerable.Range(0, 4).Select(i => new CornerPoint()).ToArray();

        public abstract int TouchTargetSize { get; }

        public abstract double MaxPointerX { get; }

        public abstract double MaxPointerY { get; }

        public abstract int ScanRectX { get; }

        public abstract int ScanRectY { get; }

        public abstract int ScanRectWidth { get; }

        public abstract int ScanRectHeight { get; }

        /// <summary>
        /// The rectangle around the four corners.
        /// </summary>
        public double RectX => CornerPoints.Min(p => p.X);

        public double RectY => CornerPoints.Min(p => p.Y);

        public double RectWidth => CornerPoints.Max(p => p.X) - RectX;

        public double RectHeight => CornerPoints.Max(p => p.Y) - RectY;

        /// <summary>
        /// Moves a corner, kept within the image.
        /// </summary>
        public void SetCornerPoint(int index, double x, double y)
        {
            CornerPoints[index].X = Math.Max(0, Math.Min(MaxPointerX, x));
            CornerPoints[index].Y = Math.Max(0, Math.Min(MaxPointerY, y));
            OnPropertyChanged(nameof(CornerPoints));
        }

        /// <summary>
        /// The marked part of the photo, as sent to the scan.
        /// </summary>
        public abstract Task<byte[]> GetSelectedPhoto();

        public abstract Task<object> ShowProgressIndicator(object sender);

        public override Task<object> ShowProgressIndicator(object sender, string message)
        {
            return ShowProgressIndicator(sender);
        }
    }
}
