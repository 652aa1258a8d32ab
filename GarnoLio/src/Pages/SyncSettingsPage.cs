/*
 * Shows the sync account state and routes the account actions. OnCreate sets localized texts and
 * wires four buttons. OnResume calls SetState, so the signed-in panel or the sign-in/register
 * panel matches AccountDetails whenever the page comes back to the foreground, such as after
 * AccountDetailsPage closes. Each button first awaits LicensingCore.CanSync and does nothing when
 * it returns false. Sign-in, register and change-password open AccountDetailsPage in the matching
 * mode, while sign-out acts in place.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Widget;
using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Sync;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace GarnoLio.Pages
{
    [Activity]
    public class SyncSettingsPage : BasePage
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SyncSettingsLayout);

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            SupportActionBar.Title = AppResources.Settings_Sync_settings;

            FindViewById<TextView>(Resource.Id.tvwSignedInAs).Text = AppResources.Account_Signed_in_as;
            // The buttons are looked up as TextView, which works because Button derives from
            // TextView.
            FindViewById<TextView>(Resource.Id.btnSignOut).Text = AppResources.Account_Sign_out;
            FindViewById<TextView>(Resource.Id.btnChangePassword).Text = AppResources.Account_Change_password;
            FindViewById<TextView>(Resource.Id.tvwSignInRegisterDescription).Text = AppResources.Account_Sign_in_to_a_GarnoLio_account;
            FindViewById<TextView>(Resource.Id.btnSignIn).Text = AppResources.Account_Sign_in;
            FindViewById<TextView>(Resource.Id.btnRegister).Text = AppResources.Account_Sign_up_for_an_account;

            FindViewById<Button>(Resource.Id.btnSignIn).Click += SignIn_Click;
            FindViewById<Button>(Resource.Id.btnRegister).Click += Register_Click;
            FindViewById<Button>(Resource.Id.btnSignOut).Click += SignOut_Click;
            FindViewById<Button>(Resource.Id.btnChangePassword).Click += ChangePassword_Click;
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Refreshing here rather than only in OnCreate means that a sign-in or password change
            // finished in AccountDetailsPage is shown when this page resumes.
            SetState();
        }

        private void SetState()
        {
            // The email text is set even when signed out, but its panel is hidden in that state.
            FindViewById<TextView>(Resource.Id.tvwEmail).Text = AccountDetails.Instance.EmailAddress;
            // The two panels use opposite conditions on IsSignedIn, so exactly one of them is
            // visible at any time.
            FindViewById<LinearLayout>(Resource.Id.lytSignedIn).Visibility = AccountDetails.Instance.IsSignedIn ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            FindViewById<LinearLayout>(Resource.Id.lytSignInRegister).Visibility = AccountDetails.Instance.IsSignedIn ? Android.Views.ViewStates.Gone : Android.Views.ViewStates.Visible;
        }

        private async void SignIn_Click(object sender, EventArgs e)
        {     
            // The license is checked before opening the account page, so a user who cannot sync
            // never reaches the sign-in form.
            var canSync = await LicensingCore.CanSync(this);

            if(canSync)
            {
                NavigateToAccountDetailsPage(AccountDetailsPage.ControlStates.SignIn);
            }
        }

        private async void Register_Click(object sender, EventArgs e)
        {
            var canSync = await LicensingCore.CanSync(this);

            if (canSync)
            {
                NavigateToAccountDetailsPage(AccountDetailsPage.ControlStates.Register);
            }
        }

        private async void SignOut_Click(object sender, EventArgs e)
        {
            var canSync = await LicensingCore.CanSync(this);

            if (canSync)
            {
                // Sign-out completes here without leaving the page, so OnResume will not run.
                // SetState is therefore called directly to swap the panels.
                AccountDetails.Instance.SignOut();
                SetState();
            }
        }

        private async void ChangePassword_Click(object sender, EventArgs e)
        {
            var canSync = await LicensingCore.CanSync(this);

            if (canSync)
            {
                NavigateToAccountDetailsPage(AccountDetailsPage.ControlStates.ChangePassword);
            }
        }

        private void NavigateToAccountDetailsPage(AccountDetailsPage.ControlStates controlState)
        {
            // The mode is passed as its enum name string; for example, ControlStates.Register is
            // sent as "Register", not as its numeric value.
            NavigationHelper.Navigate(this, typeof(AccountDetailsPage), controlState.ToString());
            // The slide-up animation is applied right after the navigation call, so the account
            // page enters from below.
            NavigationHelper.AnimateSlideUpEntrance(this);
        }
    }
}
