/*
 * Extension methods on Activity that start other activities, either by type or from a ready-made
 * intent. Every intent built from a type carries a "Params" string extra for the target to read,
 * empty when the caller gives none. The no-transition variants add NoAnimation and then override
 * the pending transition straight after StartActivity, because an override only takes effect right
 * after a start or finish call. The for-result variants use request code 0 unless the caller
 * passes one.
 */
namespace GarnoLio.Common
{
    using System;

    using global::Android.App;
    using global::Android.Content;

    public static class NavigationHelper
    {
        public static void Navigate(this Activity activity, Type type)
        {
            Navigate(activity, type, string.Empty);
        }

        public static void NavigateWithNoTransition(this Activity activity, Type type)
        {
            NavigateWithNoTransition(activity, type, string.Empty);
        }

        /// <summary>
        /// With ClearTop plus SingleTop, if the target is already in the back stack, the activities
        /// above it are finished. The existing instance then gets the intent through OnNewIntent
        /// instead of being created again.
        /// </summary>
        public static void NavigateClearTopWithNoTransition(this Activity activity, Type type)
        {
            var intentFlag1 = ActivityFlags.ClearTop;
            var intentFlag2 = ActivityFlags.SingleTop;
            var emptyParameter = string.Empty;

            var intent = new Intent(activity, type);
            intent.AddFlags(intentFlag1);
            intent.AddFlags(intentFlag2);
            intent.PutExtra("Params", emptyParameter);
            activity.StartActivityWithNoTransition(intent);
        }

        /// <summary>
        /// NewTask with ClearTask empties the current task before the target starts, so the target
        /// is left as the only activity and back leaves the app.
        /// </summary>
        public static void NavigationClearStartNewActivity(this Activity activity, Type type)
        {
            var intentFlag1 = ActivityFlags.NewTask;
            var intentFlag2 = ActivityFlags.ClearTask;

            var intent = new Intent(activity, type);
            intent.AddFlags(intentFlag1);
            intent.AddFlags(intentFlag2);
            intent.PutExtra("Params", string.Empty);
            activity.StartActivity(intent);
        }

        public static void Navigate(this Activity activity, Type type, string parameters)
        {
            var intent = new Intent(activity, type);
            intent.PutExtra("Params", parameters);

            activity.StartActivity(intent);
        }

        public static void Navigate(this Activity activity, Intent intent)
        {
            activity.StartActivity(intent);
        }

        public static void NavigateWithNoTransition(this Activity activity, Type type, string parameters)
        {
            var intent = new Intent(activity, type);
            intent.PutExtra("Params", parameters);

            activity.StartActivityWithNoTransition(intent);
        }

        /// <summary>
        /// NoAnimation suppresses the start animation, and the following override replaces the
        /// transition that would otherwise run. It must come after StartActivity to have any
        /// effect.
        /// </summary>
        private static void StartActivityWithNoTransition(this Activity activity, Intent intent)
        {
            var intentFlag = ActivityFlags.NoAnimation;

            intent.AddFlags(intentFlag);

            activity.StartActivity(intent);

            DisableTransitionAnimation(activity);
        }

        public static void NavigateForResult(this Activity activity, Type type, string parameters)
        {
            var intent = new Intent(activity, type);
            intent.PutExtra("Params", parameters);

            // The result arrives in the caller's OnActivityResult with request code 0.
            activity.StartActivityForResult(intent, 0);
        }

        public static void NavigateForResult(this Activity activity, Intent intent, int requestCode)
        {
            activity.StartActivityForResult(intent, requestCode);
        }

        public static void NavigateForResult(this Activity activity, Intent intent)
        {
            activity.StartActivityForResult(intent, 0);
        }

        public static void AnimateSlideUpEntrance(this Activity activity)
        {
            activity.OverridePendingTransition(Resource.Animation.slide_to_top, Resource.Animation.slide_from_bottom);
        }

        public static void AnimateSlideDownExit(this Activity activity)
        {
            activity.OverridePendingTransition(Resource.Animation.slide_from_bottom, Resource.Animation.slide_to_bottom);
        }

        public static void DisableTransitionAnimation(this Activity activity)
        {
            activity.OverridePendingTransition(Resource.Animation.slide_from_bottom, Resource.Animation.slide_from_bottom);
        }
    }
}
