/*
 * Collects the title of a cookbook text page, new or existing, and hands the outcome to the
 * hosting activity through ICookbookTextPageDialogListener. Index -1 with an empty title means
 * add; a non-negative index means edit and enables Delete. Both buttons funnel into the private
 * Dismiss overload, which reads the field and calls the listener. No keyboard action is wired to
 * the title field, and OnResume allows a wider window than the 400 used by the other dialogs here.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Support.V4.App;

using GarnoLio.Core.DataModel;
using Localization.Core;

namespace GarnoLio.Pages.Views
{
    public class CookbookTextPageDialog : Android.Support.V4.App.DialogFragment
    {
        public const string DialogTag = "CookbookTextPageDialog";

        private ICookbookTextPageDialogListener listener;

        private EditText txtTitle;

        private string pageTitleText;
        public string PageTitleText
        {
            get { return this.pageTitleText; }
            set { this.pageTitleText = value; }
        }

        /// <summary>
        /// -1 for a page still to be added; otherwise the position of the page being edited, passed
        /// back to the listener unchanged.
        /// </summary>
        private int cookbookItemIndex;
        public int CookbookItemIndex
        {
            get { return this.cookbookItemIndex; }
            set { this.cookbookItemIndex = value; }
        }
        
        private string title;
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        public static void AddTextPage(FragmentActivity activity)
        {
            NewInstance(-1, string.Empty).Show(activity.SupportFragmentManager, DialogTag);
        }

        public static void EditTextPage(FragmentActivity activity, int cookbookItemIndex, string title)
        {
            NewInstance(cookbookItemIndex, title).Show(activity.SupportFragmentManager, DialogTag);
        }

        public static CookbookTextPageDialog NewInstance(int cookbookItemIndex, string title)
        {
            Bundle args = new Bundle();
            args.PutInt("CookbookItemIndex", cookbookItemIndex);
            args.PutString("Title", title);

            return new CookbookTextPageDialog() { Cancelable = true, Arguments = args };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            int cookbookItemIndex = this.Arguments.GetInt("CookbookItemIndex");
            string title = this.Arguments.GetString("Title");
            
            // The heading is chosen from the sign of the index alone; the title argument plays no
            // part.
            string messageText = cookbookItemIndex >= 0 ? AppResources.Cookbook_Edit_text_page : AppResources.Cookbook_Add_text_page;
            this.PageTitleText = messageText;
            this.CookbookItemIndex = cookbookItemIndex;
            this.Title = title;
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            var builder = new AlertDialog.Builder(this.Activity);

            var view = Activity.LayoutInflater.Inflate(Resource.Layout.CookbookTextPageDialog, null);
            builder.SetView(view);
            
            this.txtTitle = view.FindViewById<EditText>(Resource.Id.txtTitle);
            
            // Only set on first creation, so a restored field keeps the text the user had entered.
            if (bundle == null)
            {
                this.txtTitle.Text = this.Title;
            }

            builder.SetTitle(this.PageTitleText);

            builder.SetPositiveButton(AppResources.App_Save, (s, e) => SaveButtonPressed(s, e));
            if (this.CookbookItemIndex >= 0)
            {
                builder.SetNeutralButton(AppResources.App_Delete, (s, e) => DeleteButtonPressed(s, e));
            }

            return builder.Create();
        }

        public override void OnResume()
        {
                base.OnResume();
                var window = this.Dialog.Window;
                var param = window.Attributes;
                // Caps the window at UI.DPtoPx(550) pixels or the screen width, whichever is
                // smaller.
                param.Width = Math.Min(GarnoLio.Common.UI.DPtoPx(550), GarnoLio.Common.UI.ScreenWidthPixels);

                window.Attributes = param;
        }

        private void SaveButtonPressed(object s, DialogClickEventArgs e)
        {
            this.Dismiss(CookbookTextPageDialogResult.Save);
        }

        private void DeleteButtonPressed(object s, DialogClickEventArgs e)
        {
            this.Dismiss(CookbookTextPageDialogResult.Delete);
        }

        /// <summary>
        /// Runs inside the AlertDialog button callbacks, so the dialog closes right after this
        /// returns, whether or not the listener was called.
        /// </summary>
        private void Dismiss(CookbookTextPageDialogResult result)
        {
            this.Title = this.txtTitle.Text;

            if (this.listener != null)
            {
                // Saving an empty title is not reported at all, while Delete is reported even with
                // an empty field; a title of only spaces is not empty and is passed through.
                if (!string.IsNullOrEmpty(this.Title) || result == CookbookTextPageDialogResult.Delete)
                {
                    this.listener.CookbookTextPageDialogDismissed(this.Tag, result, this.CookbookItemIndex, this.Title);
                }
            }
        }
        
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            this.listener = context as ICookbookTextPageDialogListener;
        }
    }
}
