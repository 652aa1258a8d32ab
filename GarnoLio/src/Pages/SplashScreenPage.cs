/*
 * Launcher screen that keeps its content from drawing while initialization runs. Once the
 * licensing callback fires, it moves to HomePage without a transition animation. NoHistory removes
 * it from the back stack, so pressing back from HomePage does not return here.
 */
using System;
using Android.OS;
using GarnoLio.Common;
using Android.App;
using Android.Views;
using Android.Content;
using Localization.Core;

namespace GarnoLio.Pages
{
    [Activity(MainLauncher = true, Theme = "@style/SplashScreenTheme", NoHistory = true)]
	public class SplashScreenPage : BasePage
	{
        Android.Views.ViewTreeObserver.IOnPreDrawListener preDrawListener;

        protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

            PreventScreenUpdatesWhileInitializing();
        }

        /// <summary>
        /// Leaving here is the only route from the splash screen to HomePage.
        /// </summary>
        protected override void OnLicensingInitialized()
        {
            NavigationHelper.NavigateWithNoTransition(this, typeof(HomePage));
        }

        /// <summary>
        /// A pre-draw listener that returns false cancels every draw pass of the content view. Any
        /// listener left from an earlier call is removed first, so only one stays attached.
        /// </summary>
        void PreventScreenUpdatesWhileInitializing()
        {
            var contentView = FindViewById(Android.Resource.Id.Content);
            var observer = contentView.ViewTreeObserver;

            // Removing a listener from an observer that is no longer alive throws, so the IsAlive
            // check guards the call.
            if (preDrawListener != null && observer.IsAlive)
                observer.RemoveOnPreDrawListener(preDrawListener);

            preDrawListener = new AlwaysFalseOnPreDrawListener();
            observer.AddOnPreDrawListener(preDrawListener);
        }

        class AlwaysFalseOnPreDrawListener : Java.Lang.Object,
            Android.Views.ViewTreeObserver.IOnPreDrawListener
        {
            public bool OnPreDraw()
                => false;
        }
    }
}
