/*
 * Shows one form in three modes and sends it to the account service. OnCreate reads the mode from
 * the intent, shows the fields that mode needs, and gives the action bar and the Done button the
 * same title. Done_Click then calls the matching AccountDetails method and collects every error it
 * reports, or the message of any exception. If there are errors it lists them below the fields;
 * otherwise it closes the page.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Localization.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Sync;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Registers, signs in to, or changes the password of the GarnoLio account. The sync settings
    /// page passes the mode as the name of a ControlStates member.
    /// </summary>
    [Activity]
    public class AccountDetailsPage : BasePage
    {
        /// <summary>
        /// The member names are also the intent text: Enum.Parse below matches them exactly, so
        /// renaming a member changes what callers must send.
        /// </summary>
        public enum ControlStates
        {
            SignIn,
            Register,
            ChangePassword
        }

        ControlStates controlState;
        EditText edtEmail, edtPassword, edtNewPassword, edtConfirmPassword;
        TextView txvErrors;
        Button btnDone;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AccountDetailsLayout);

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Enum.Parse throws when the "Params" extra is missing or names no member, so the page
            // can't open without a valid mode.
            this.controlState = (ControlStates)Enum.Parse(typeof(ControlStates), Intent.GetStringExtra("Params"));

            this.edtEmail = FindViewById<EditText>(Resource.Id.edtEmail);
            this.edtPassword = FindViewById<EditText>(Resource.Id.edtPassword);
            this.edtNewPassword = FindViewById<EditText>(Resource.Id.edtNewPassword);
            this.edtConfirmPassword = FindViewById<EditText>(Resource.Id.edtConfirmPassword);
            this.txvErrors = FindViewById<TextView>(Resource.Id.txvErrors);
            this.btnDone = FindViewById<Button>(Resource.Id.btnDone);

            // Sign in asks for email and password; register adds the confirmation; change
            // password asks for the old password, the new one and its confirmation.
            this.edtEmail.Visibility = this.controlState != ControlStates.ChangePassword ? ViewStates.Visible : ViewStates.Gone;
            this.edtNewPassword.Visibility = this.controlState == ControlStates.ChangePassword ? ViewStates.Visible : ViewStates.Gone;
            this.edtConfirmPassword.Visibility = this.controlState != ControlStates.SignIn ? ViewStates.Visible : ViewStates.Gone;

            SupportActionBar.Title = this.controlState == ControlStates.SignIn ? AppResources.Account_Sign_in
                : this.controlState == ControlStates.Register ? AppResources.Account_Sign_up_for_an_account
                : AppResources.Account_Change_password;
            // The button takes the mode's title, so the action and the heading always match.
            this.btnDone.Text = SupportActionBar.Title;
            this.btnDone.Click += Done_Click;
        }

        /// <summary>
        /// Sends the form to the service. On success the page closes and a sync of every entity
        /// type is queued; otherwise the service's messages are shown below the fields.
        /// </summary>
        async void Done_Click(object sender, EventArgs e)
        {
            // The button stays disabled while the request runs, so a second tap can't send the
            // form twice; it is enabled again whatever the outcome.
            this.btnDone.Enabled = false;
            this.txvErrors.Text = string.Empty;
            var errors = new List<string>();
            try
            {
                // None means the request can't be cancelled from this page.
                var cancellationToken = CancellationToken.None;
                switch (this.controlState)
                {
                    case ControlStates.SignIn:
                        var signInResult = await AccountDetails.Instance.SignIn(this.edtEmail.Text, this.edtPassword.Text, cancellationToken);
                        if (signInResult.error != null)
                        {
                            // The readable description is shown when there is one; otherwise the
                            // bare error code is shown.
                            errors.Add(signInResult.error_description ?? signInResult.error);
                        }
                        break;

                    case ControlStates.Register:
                        errors.AddRange((await AccountDetails.Instance.Register(this.edtEmail.Text, this.edtPassword.Text, this.edtConfirmPassword.Text, cancellationToken)).GetErrors());
                        break;

                    case ControlStates.ChangePassword:
                        // In this mode the always-visible password field holds the current
                        // password, and the new one comes from the field shown only here.
                        errors.AddRange((await AccountDetails.Instance.ChangePassword(this.edtPassword.Text, this.edtNewPassword.Text, this.edtConfirmPassword.Text, cancellationToken)).GetErrors());
                        break;
                }
            }
            catch (Exception ex)
            {
                // A thrown exception becomes one more message, so a failed request is reported in
                // the form and the page stays open.
                errors.Add(ex.Message);
            }

            this.btnDone.Enabled = true;
            if (errors.Count > 0)
            {
                this.txvErrors.Text = string.Join(System.Environment.NewLine, errors);
                return;
            }

            // Only sign in and register queue a sync; a changed password just closes the page.
            if (this.controlState != ControlStates.ChangePassword)
            {
                SyncManager.Instance.QueueAllSync();
            }
            Finish();
        }
    }
}
