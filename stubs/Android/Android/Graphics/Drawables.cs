// Stand-in for Android.Graphics.Drawables (Drawable, ColorDrawable, BitmapDrawable, GradientDrawable, ShapeDrawable,
// InsetDrawable, LayerDrawable) and Drawables.Shapes: drawables keep what they are made of.
using System.IO;
using System.Xml.Linq;
using Android.StandIn;

namespace Android.Graphics.Drawables
{
    public enum ShapeType
    {
        Rectangle = 0,
        Oval = 1,
        Line = 2,
        Ring = 3,
    }

    public abstract class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; private set; } = new Rect();

        public ColorFilter ColorFilter { get; private set; }

        public int Alpha { get; set; } = 255;

        public virtual int IntrinsicWidth
        {
            get { return -1; }
        }

        public virtual int IntrinsicHeight
        {
            get { return -1; }
        }

        public void SetBounds(int left, int top, int right, int bottom)
        {
            Bounds = new Rect(left, top, right, bottom);
        }

        public void SetColorFilter(ColorFilter colorFilter)
        {
            ColorFilter = colorFilter;
        }

        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
            ColorFilter = new PorterDuffColorFilter(color, mode);
        }

        public void ClearColorFilter()
        {
            ColorFilter = null;
        }

        /// <summary>
        /// The drawable of a resource: a shape drawable XML gives a GradientDrawable, else the resource by id.
        /// </summary>
        internal static Drawable FromResource(int id)
        {
            try
            {
                var path = ResourceTable.FilePath(id);
                if (Path.GetExtension(path) == ".xml" && XDocument.Load(path).Root.Name.LocalName == "shape")
                {
                    return new GradientDrawable();
                }
            }
            catch (Android.Content.Res.Resources.NotFoundException)
            {
            }
            return new ResourceDrawable(id);
        }
    }

    /// <summary>
    /// A drawable resource (image or XML) by its id.
    /// </summary>
    public class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; private set; }

        public override string ToString()
        {
            return "@drawable/" + ResourceTable.NameOf(ResourceId);
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class BitmapDrawable : Drawable
    {
        /// <summary>
        /// The resources are ignored, so the intrinsic size is the bitmap's pixel size with none of
        /// the density scaling Android applies.
        /// </summary>
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; private set; }

        public override int IntrinsicWidth
        {
            get { return Bitmap.Width; }
        }

        public override int IntrinsicHeight
        {
            get { return Bitmap.Height; }
        }
    }

    public class GradientDrawable : Drawable
    {
        public Color Color { get; private set; }

        public float CornerRadius { get; set; }

        public ShapeType Shape { get; private set; }

        public void SetColor(Color color)
        {
            Color = color;
        }

        public void SetColor(int argb)
        {
            Color = new Color(argb);
        }

        public void SetCornerRadius(float radius)
        {
            CornerRadius = radius;
        }

        public void SetShape(ShapeType shape)
        {
            Shape = shape;
        }

        /// <summary>
        /// The stroke is not recorded, unlike Android, which draws the outline with it.
        /// </summary>
        public void SetStroke(int width, Color color)
        {
        }
    }

    public class ShapeDrawable : Drawable
    {
        public ShapeDrawable()
        {
        }

        public ShapeDrawable(Shapes.Shape shape)
        {
            Shape = shape;
        }

        public Shapes.Shape Shape { get; set; }

        public Paint Paint { get; } = new Paint();

        public int IntrinsicWidthValue { get; set; } = -1;

        public int IntrinsicHeightValue { get; set; } = -1;

        public override int IntrinsicWidth
        {
            get { return IntrinsicWidthValue; }
        }

        public override int IntrinsicHeight
        {
            get { return IntrinsicHeightValue; }
        }
    }

    public class InsetDrawable : Drawable
    {
        /// <summary>
        /// The four insets are dropped, so unlike Android they add no padding and do not shrink the
        /// inner drawable's bounds.
        /// </summary>
        public InsetDrawable(Drawable drawable, int insetLeft, int insetTop, int insetRight, int insetBottom)
        {
            Drawable = drawable;
        }

        public Drawable Drawable { get; private set; }
    }

    public class LayerDrawable : Drawable
    {
        public const int PaddingModeStack = 1;

        public LayerDrawable(Drawable[] layers)
        {
            Layers = layers;
        }

        public Drawable[] Layers { get; private set; }

        public int PaddingMode { get; set; }
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object
    {
    }

    public class OvalShape : Shape
    {
    }

    public class RoundRectShape : Shape
    {
        /// <summary>
        /// Inset and inner radii are dropped, so no inner hole is kept as Android's shape would
        /// draw it.
        /// </summary>
        public RoundRectShape(float[] outerRadii, RectF inset, float[] innerRadii)
        {
            OuterRadii = outerRadii;
        }

        public float[] OuterRadii { get; private set; }
    }
}
