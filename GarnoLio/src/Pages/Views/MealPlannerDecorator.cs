/*
 * Day decorator for the Material date picker that draws a row of small coloured circles under each
 * day, one per meal colour that MealCollection reports for that date. The circles are layered in
 * one LayerDrawable, each inset to its own slot. The decorator has no fields, so its Parcelable
 * members write nothing.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.View;
using JavaObject = Java.Lang.Object;
using Color = Android.Graphics.Color;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using System;
using Google.Android.Material.DatePicker;

namespace GarnoLio.Pages.Views
{
    public class MealPlannerDecorator : DayViewDecorator
    {
        public override Drawable GetCompoundDrawableBottom(Android.Content.Context context, int year, int month, int day, bool valid, bool selected)
        {
            const int circleWidth = 10;
            const int circleSpacing = 10;
            const int circleviewHeight = 15;

            // The picker passes a zero-based month, hence the +1.
            var mealColours = MealCollection.Instance.GetMealColoursForDate(new DateTime(year, month + 1, day));
            // Total row width: for example, 3 colours give 3×10 + 2×10 = 50, and no colours give
            // 0.
            var width = mealColours.Count > 0 ? mealColours.Count * circleWidth + (mealColours.Count - 1) * circleSpacing : 0;
            var drawables = new List<Drawable>();
            for (int i = 0; i < mealColours.Count; i++)
            {
                var shape = new GradientDrawable();
                shape.SetShape(ShapeType.Oval);
                shape.SetCornerRadius(circleWidth / 2);
                shape.SetColor((int)UI.ColorFromPortableColour(mealColours[i]));

                // Each circle is inset to its own slot. With width 50, circle i=1 starts at 20 and
                // has an end inset of 20, leaving it 10 wide.
                var startOffset = i * (circleWidth + circleSpacing);
                var endOffset = width - startOffset - circleWidth;
                // The bottom inset of 15 inside a 25-high bounds keeps each 10×10 circle at the
                // top.
                var drawable = new InsetDrawable(shape, startOffset, 0, endOffset, circleviewHeight);
                drawables.Add(drawable);
            }

            var layerDrawable = new LayerDrawable(drawables.ToArray());
            // Stack mode lays the layers over each other instead of adding their paddings
            // together, so the insets alone place the circles.
            layerDrawable.PaddingMode = LayerDrawable.PaddingModeStack;
            layerDrawable.SetBounds(0, 0, width, circleWidth + circleviewHeight);

            return layerDrawable;
        }

        public override int DescribeContents()
        {
            return 0;
        }

        public override void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
        }
    }
}
