/*
 * Shows a settings screen where the user picks the app's display language from a spinner. On
 * creation it loads the layout, sets localized texts on the toolbar and labels, fills the spinner
 * with the names from LocalizationCore's language list, and preselects the current language by its
 * index in that list. Choosing an entry sets the language at that position on LocalizationCore and
 * stores its code in AppSettings.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarnoLio.Core.DataModel;
using Localization.Core;
using System.Linq;

namespace GarnoLio.Pages
{
    [Activity]
    public class LanguageSettingsPage : BasePage
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Settings_LanguageSettingsPage);

            SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = AppResources.Settings_Language;
            FindViewById<TextView>(Resource.Id.txtLanguagePrompt).Text = AppResources.Settings_Language_Select_language;
            FindViewById<Spinner>(Resource.Id.cboLanguages).Prompt = AppResources.Settings_Language_Select_language;
            FindViewById<TextView>(Resource.Id.txtLanguageChange).Text = AppResources.Settings_Language_Change_will_take_effect_when_app_is_restarted;
            FindViewById<TextView>(Resource.Id.txtLanguagesBreadth).Text = AppResources.Settings_Language_If_you_would_like_GarnoLio_to_support_additional_languages_then_please_email_our_support_line;

            var cboLanguages = FindViewById<Spinner>(Resource.Id.cboLanguages);
            // Names are taken in list order, so spinner position N matches Languages index N,
            // which the handler relies on when mapping back with ElementAt.
            var adapterLanguages = new ArrayAdapter<string>(this, Resource.Layout.Custom_Spinner, LocalizationCore.Instance.Languages.Select(l => l.Name).ToList());
            adapterLanguages.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            cboLanguages.Adapter = adapterLanguages;
            cboLanguages.ItemSelected += CboLanguages_ItemSelected;
            // The handler is attached before this call, so the initial selection may raise
            // ItemSelected and write back the current language.
            cboLanguages.SetSelection(LocalizationCore.Instance.Languages.IndexOf(LocalizationCore.Instance.Language));
        }

        private void CboLanguages_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            LocalizationCore.Instance.Language = LocalizationCore.Instance.Languages.ElementAt(e.Position);
            // Only the code is stored in AppSettings, not the whole language object.
            AppSettings.LanguageCode = LocalizationCore.Instance.Language.Code;
        }
    }
}
