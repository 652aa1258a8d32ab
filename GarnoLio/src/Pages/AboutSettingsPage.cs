/*
 * Fills a fixed about screen from the app core's values and turns its two buttons into Android
 * view intents: a mailto address for support and the privacy policy's web address. Nothing is
 * stored or returned; the page only reads values and starts other activities.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Localization.Core;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Shows the app's name, version and copyright, with links to email support and to the
    /// privacy policy.
    /// </summary>
    [Activity]
    public class AboutSettingsPage : BasePage
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AboutSettingsLayout);

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = AppResources.Settings_About;

            // Both click handlers capture this app core and read its addresses when tapped, not
            // while the page is built.
            var appCore = App.Current.AppCore;
            FindViewById<TextView>(Resource.Id.txvAppName).Text = App.Current.AppName;
            FindViewById<TextView>(Resource.Id.txvVersion).Text = appCore.AppVersion.ToString();
            FindViewById<TextView>(Resource.Id.txvCopyright).Text = appCore.CopyrightMessage;
            FindViewById<Button>(Resource.Id.btnContactSupport).Text = AppResources.Settings_About_Contact_Support;
            FindViewById<Button>(Resource.Id.btnPrivacyPolicy).Text = AppResources.Settings_About_Privacy_Policy;

            // The mailto prefix makes the view intent open a mail app addressed to support.
            FindViewById<Button>(Resource.Id.btnContactSupport).Click += (s, e) =>
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("mailto:" + appCore.SupportEmailAddress)));
            FindViewById<Button>(Resource.Id.btnPrivacyPolicy).Click += (s, e) =>
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(appCore.PrivacyPolicyURL)));
        }
    }
}
