/*
 * Holds the flex-line alignment values of the Java AlignContent type as int constants, each marked
 * obsolete in favour of the matching IAlignContent member. The class is abstract and has an
 * internal constructor, so code outside this assembly cannot create or subclass it, and it only
 * carries the values.
 */
using System;
using Android.Runtime;
using Google.Android.Flexbox;

namespace Google.Android.Flexbox
{
    /// <summary>
    /// Register ties the class to the Java type name, and DoNotGenerateAcw stops a Java callable
    /// wrapper being made for it.
    /// </summary>
    [Register ("com/google/android/flexbox/AlignContent", DoNotGenerateAcw = true)]
    [Obsolete ("Use the 'Google.Android.Flexbox.IAlignContent' type. This class will be removed in a future release.")]
    public abstract class AlignContent : Java.Lang.Object
    {
        [Register ("FLEX_START")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignContent.FlexStart'. This class will be removed in a future release.")]
        public const int FlexStart = 0;

        [Register ("FLEX_END")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignContent.FlexEnd'. This class will be removed in a future release.")]
        public const int FlexEnd = 1;

        [Register ("CENTER")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignContent.Center'. This class will be removed in a future release.")]
        public const int Center = 2;

        [Register ("SPACE_BETWEEN")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignContent.SpaceBetween'. This class will be removed in a future release.")]
        public const int SpaceBetween = 3;

        [Register ("SPACE_AROUND")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignContent.SpaceAround'. This class will be removed in a future release.")]
        public const int SpaceAround = 4;

        /// <summary>
        /// Stretch is 5 here but 4 in AlignItems, so values are not interchangeable between the two
        /// classes.
        /// </summary>
        [Register ("STRETCH")]
        [Obsolete ("Use 'Google.Android.Flexbox.IAlignContent.Stretch'. This class will be removed in a future release.")]
        public const int Stretch = 5;

        internal AlignContent ()
        {
        }
    }
}
