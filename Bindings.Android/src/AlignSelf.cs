/*
 * Holds the single-item alignment values of the Java AlignSelf type as obsolete int constants that
 * point to IAlignSelf instead. FlexStart 0 through Stretch 4 match AlignItems, and Auto is added
 * on top.
 */
using System;
using Android.Runtime;
using Google.Android.Flexbox;

namespace Google.Android.Flexbox
{
    [Register ("com/google/android/flexbox/AlignSelf", DoNotGenerateAcw = true)]
    [Obsolete ("Use the 'Google.Android.Flexbox.IAlignSelf' type. This class will be removed in a future release.")]
    public abstract class AlignSelf : Java.Lang.Object
    {
        /// <summary>
        /// Auto is -1, below the 0 to 4 range of the other values, and the only negative one here.
        /// </summary>
        [Register ("AUTO")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignSelf.Auto'. This class will be removed in a future release.")]
        public const int Auto = -1;

        [Register ("FLEX_START")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignSelf.FlexStart'. This class will be removed in a future release.")]
        public const int FlexStart = 0;

        [Register ("FLEX_END")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignSelf.FlexEnd'. This class will be removed in a future release.")]
        public const int FlexEnd = 1;

        [Register ("CENTER")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignSelf.Center'. This class will be removed in a future release.")]
        public const int Center = 2;

        [Register ("BASELINE")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignSelf.Baseline'. This class will be removed in a future release.")]
        public const int Baseline = 3;

        [Register ("STRETCH")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignSelf.Stretch'. This class will be removed in a future release.")]
        public const int Stretch = 4;

        /// <summary>
        /// Together with abstract, this internal constructor stops code outside the assembly from
        /// creating or deriving the class.
        /// </summary>
        internal AlignSelf ()
        {
        }
    }
}
