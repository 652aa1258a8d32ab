/*
 * Shows at most one prompt per call. An app-review request takes precedence over the
 * sync-across-devices suggestion. The matching timestamp, and for reviews a counter, are saved to
 * AppSettings as soon as the prompt is started, before the user answers. On Lollipop or later the
 * review goes through the Play in-app review API, as two chained asynchronous steps handled by the
 * nested AppReview listener. Older devices get a dialog that links to the store listing. Buttons
 * that answer a prompt for good set the matching HasBeenPrompted flag, while the neutral button
 * leaves it unset.
 */
namespace GarnoLio.Common
{
    using System;
    using System.Runtime;
    using global::Android.App;
    using global::Android.Content;
    using global::Android.Net;
    using global::Android.OS;
    using global::Android.Runtime;
    using global::Android.Support.V4.App;
    using Com.Google.Android.Play.Core.Review;
    using Java.Lang;
    using Localization.Core;
    using GarnoLio.Core.DataModel;
    using GarnoLio.Pages;
    using Com.Google.Android.Play.Core.Tasks;

    using DialogFragment = global::Android.Support.V4.App.DialogFragment;

    public class NotificationControl
    {
        public static void ShowAnyNotificatons(FragmentActivity activity)
        {
            if (NotificationControlCommon.ShouldPromptForAppReview || NotificationControlCommon.ShouldPromptForSyncingAcrossDevices)
            {
                if (NotificationControlCommon.ShouldPromptForAppReview)
                {
                    PromptForAppReview(activity);
                    // Recorded when the prompt is started, not when it is answered. The in-app
                    // review flow may show nothing, and this still counts as a prompt.
                    AppSettings.LastPromptedAboutAppReviewDateTime = DateTime.UtcNow;
                    AppSettings.AppReviewPrompts++;
                }
                else if (NotificationControlCommon.ShouldPromptForSyncingAcrossDevices)
                {
                    PromptForSyncAcrossDevicesMessageBoxDialog.Show(activity);
                    AppSettings.LastPromptedAboutSyncAcrossDevices = DateTime.UtcNow;
                }
            }
        }

        public static void PromptForAppReview(FragmentActivity activity)
        {
            // API level 21 (Lollipop) or later uses the in-app review flow; anything lower gets
            // the store-link dialog.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Lollipop)
            {
                LaunchReview(activity);
            }
            else
            {
                PromptForAppReviewMessageBoxDialog.Show(activity);
            }
        }

        private static void LaunchReview(FragmentActivity activity)
        {
            var review = new AppReview(activity);
            review.LaunchReview();
        }

        /// <summary>
        /// Serves as the completion listener for both Play tasks: first the request for a
        /// ReviewInfo, then the launch of the review flow with it. It keeps the activity and the
        /// review manager between the two callbacks.
        /// </summary>
        public class AppReview : Java.Lang.Object, Com.Google.Android.Play.Core.Tasks.IOnCompleteListener
        {
            private FragmentActivity activity;
            private IReviewManager reviewManager;

            public AppReview(FragmentActivity activity)
            {
                this.activity = activity;
            }

            public void LaunchReview()
            {
                try
                {
                    // Any failure to create the manager or start the request is swallowed, and the
                    // user simply sees no review.
                    this.reviewManager = ReviewManagerFactory.Create(this.activity);
                    this.reviewManager.RequestReviewFlow().AddOnCompleteListener(this);
                }
                catch
                {
                }
            }

            /// <summary>
            /// Called twice: once when RequestReviewFlow completes, and again when LaunchReviewFlow
            /// completes. The second time yields no ReviewInfo or throws into the empty catch, so
            /// the chain ends there.
            /// </summary>
            void Com.Google.Android.Play.Core.Tasks.IOnCompleteListener.OnComplete(Com.Google.Android.Play.Core.Tasks.Task request)
            {
                if (request.IsSuccessful)
                {
                    // We can get the ReviewInfo object
                    try
                    {
                        // GetResult with the ReviewInfo class, followed by JavaCast, turns the
                        // Java task result into the bound ReviewInfo type.
                        var reviewInfo = request.GetResult(Java.Lang.Class.FromType(typeof(ReviewInfo))).JavaCast<ReviewInfo>();
                        if (reviewInfo != null)
                        {
                            this.reviewManager
                                .LaunchReviewFlow(this.activity, reviewInfo)
                                .AddOnCompleteListener(this);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        public class PromptForAppReviewMessageBoxDialog : DialogFragment
        {
            public static void Show(FragmentActivity activity)
            {
                // No Arguments are needed, because every text comes from AppResources.
                var df = new PromptForAppReviewMessageBoxDialog
                {
                    Cancelable = true
                };

                df.Show(activity.SupportFragmentManager, string.Empty);
            }

            public override Dialog OnCreateDialog(Bundle bundle)
            {
                base.OnCreateDialog(bundle);

                AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
                builder
                    .SetTitle(AppResources.NotificationControl_Prompt_Enjoying_using_GarnoLio)
                    .SetMessage(AppResources.NotificationControl_Prompt_AppReview)
                    .SetNegativeButton(AppResources.NotificationControl_No_thanks, (s, e) =>
                    {
                        AppSettings.HasBeenPromptedAboutAppReview = true;
                    })
                    .SetNeutralButton(AppResources.NotificationControl_Maybe_later, (s, e) => { })
                    .SetPositiveButton(AppResources.NotificationControl_Rate_it_now, (s, e) =>
                    {
                        AppSettings.HasBeenPromptedAboutAppReview = true;
                        var uri = global::Android.Net.Uri.Parse("market://details?id=" + Application.Context.PackageName);
                        var intent = new Intent(Intent.ActionView, uri);

                        // NoHistory keeps the store activity out of the back stack once the user
                        // leaves it. NewDocument with MultipleTask opens it in its own task.
                        var marketIntentFlags = ActivityFlags.NoHistory | ActivityFlags.NewTask | ActivityFlags.NewDocument | ActivityFlags.MultipleTask;
                        intent.AddFlags(marketIntentFlags);

                        this.StartActivity(intent);
                    });

                return builder.Create();
            }
        }

        public class PromptForSyncAcrossDevicesMessageBoxDialog : DialogFragment
        {
            /// <summary>
            /// Set in OnAttach and used by the Tell me more button to navigate. It is null when the
            /// context is not an Activity.
            /// </summary>
            private Activity activity;

            public static void Show(FragmentActivity activity)
            {
                var df = new PromptForSyncAcrossDevicesMessageBoxDialog
                {
                    Cancelable = true
                };

                df.Show(activity.SupportFragmentManager, string.Empty);
            }

            public override Dialog OnCreateDialog(Bundle bundle)
            {
                base.OnCreateDialog(bundle);

                AlertDialog.Builder builder = new AlertDialog.Builder(this.Activity);
                builder.SetTitle(AppResources.NotificationControl_View_your_recipes_on_all_your_devices);
                builder.SetMessage(AppResources.NotificationControl_Prompt_Syncing);
                builder.SetNegativeButton(AppResources.NotificationControl_No_thanks, (s, e) => { AppSettings.HasBeenPromptedAboutSyncAcrossDevices = true; });
                builder.SetNeutralButton(AppResources.NotificationControl_Remind_me_later, (s, e) => { });
                builder.SetPositiveButton(AppResources.NotificationControl_Tell_me_more, (s, e) =>
                {
                    AppSettings.HasBeenPromptedAboutSyncAcrossDevices = true;
                    // Opens HelpItemPage with the sync help title as its Params extra.
                    NavigationHelper.Navigate(this.activity, typeof(HelpItemPage), HelpItemCollection.ShareAcrossDevicesHelpTitle);
                });

                return builder.Create();
            }

            public override void OnAttach(Context context)
            {
                base.OnAttach(context);
                this.activity = context as Activity;
            }
        }
    }
}
