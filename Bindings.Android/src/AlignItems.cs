/*
 * Holds the per-line item alignment values of the Java AlignItems type as obsolete int constants
 * that point to IAlignItems instead. Beside FlexStart, FlexEnd and Center it has Baseline at 3, so
 * Stretch sits at 4.
 */
using System;
using Android.Runtime;
using Google.Android.Flexbox;

namespace Google.Android.Flexbox
{
    [Register ("com/google/android/flexbox/AlignItems", DoNotGenerateAcw = true)]
    [Obsolete ("Use the 'Google.Android.Flexbox.IAlignItems' type. This class will be removed in a future release.")]
    public abstract class AlignItems : Java.Lang.Object
    {
        /// <summary>
        /// As C# const fields, these values are copied into calling code at compile time, so
        /// changing one here does not reach callers built earlier.
        /// </summary>
        [Register ("FLEX_START")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignItems.FlexStart'. This class will be removed in a future release.")]
        public const int FlexStart = 0;

        [Register ("FLEX_END")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignItems.FlexEnd'. This class will be removed in a future release.")]
        public const int FlexEnd = 1;

        [Register ("CENTER")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignItems.Center'. This class will be removed in a future release.")]
        public const int Center = 2;

        [Register ("BASELINE")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignItems.Baseline'. This class will be removed in a future release.")]
        public const int Baseline = 3;

        [Register ("STRETCH")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignItems.Stretch'. This class will be removed in a future release.")]
        public const int Stretch = 4;

        internal AlignItems ()
        {
        }
    }
}
