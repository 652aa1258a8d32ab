/*
 * Asks for the title of a cookbook chapter, either a new one or an existing one at a given
 * position, and reports the choice to the hosting activity. AddChapter passes index -1 and an
 * empty title; EditChapter passes the real index and title. OnCreate reads both back from the
 * arguments and picks the add or edit heading. OnCreateDialog offers Delete only when the index is
 * zero or more. Save and Delete both end in the private Dismiss overload, which reads the field
 * and calls the listener that OnAttach took from the context.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Support.V4.App;
using Android.Views.InputMethods;

using GarnoLio.Core.DataModel;
using GarnoLio.Common;
using Localization.Core;

namespace GarnoLio.Pages.Views
{
    public class CookbookChapterDialog : Android.Support.V4.App.DialogFragment
    {
        public const string DialogTag = "CookbookChapterDialog";

        /// <summary>
        /// Null when the hosting context does not implement ICookbookChapterDialogListener; Dismiss
        /// then reports nothing.
        /// </summary>
        private ICookbookChapterDialogListener listener;

        private EditText txtTitle;

        private string pageTitleText;
        public string PageTitleText
        {
            get { return this.pageTitleText; }
            set { this.pageTitleText = value; }
        }

        /// <summary>
        /// -1 marks a new chapter; zero or more is the position of the chapter being edited, passed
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

        public static void AddChapter(FragmentActivity activity)
        {
            NewInstance(-1, string.Empty).Show(activity.SupportFragmentManager, DialogTag);
        }

        public static void EditChapter(FragmentActivity activity, int cookbookItemIndex, string title)
        {
            NewInstance(cookbookItemIndex, title).Show(activity.SupportFragmentManager, DialogTag);
        }

        public static CookbookChapterDialog NewInstance(int cookbookItemIndex, string title)
        {
            Bundle args = new Bundle();
            args.PutInt("CookbookItemIndex", cookbookItemIndex);
            args.PutString("Title", title);

            return new CookbookChapterDialog() { Cancelable = true, Arguments = args };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            int cookbookItemIndex = this.Arguments.GetInt("CookbookItemIndex");
            string title = this.Arguments.GetString("Title");
            
            string messageText = cookbookItemIndex >= 0 ? AppResources.Cookbook_Edit_chapter : AppResources.Cookbook_Add_chapter;
            this.PageTitleText = messageText;
            this.CookbookItemIndex = cookbookItemIndex;
            this.Title = title;
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            var builder = new AlertDialog.Builder(this.Activity);

            var view = Activity.LayoutInflater.Inflate(Resource.Layout.CookbookChapterDialog, null);
            builder.SetView(view);
            
            this.txtTitle = view.FindViewById<EditText>(Resource.Id.txtTitle);
            this.txtTitle.EditorAction += this.editText_EditorAction;
            this.txtTitle.SetOnKeyListener(new IgnoreEnterKeyListener());

            if (bundle == null)
            {
                this.txtTitle.Text = this.Title;
            }

            builder.SetTitle(this.PageTitleText);

            builder.SetPositiveButton(AppResources.App_Save, (s, e) => SaveButtonPressed(s, e));
            // A chapter that does not exist yet has nothing to delete, so the neutral button is
            // left out in add mode.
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
                param.Width = Math.Min(GarnoLio.Common.UI.DPtoPx(400), GarnoLio.Common.UI.ScreenWidthPixels);

                window.Attributes = param;
        }

        void editText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;

            if (e.ActionId == ImeAction.Done || (e.ActionId == ImeAction.ImeNull && e.Event.Action == KeyEventActions.Down))
            {
                // SaveButtonPressed goes through the private Dismiss(result) overload, which only
                // reports; the parameterless base Dismiss below is what closes the fragment.
                this.SaveButtonPressed(null, null);

                e.Handled = true;
                this.Dismiss();
            }
        }

        private void SaveButtonPressed(object s, DialogClickEventArgs e)
        {
            this.Dismiss(CookbookChapterDialogResult.Save);
        }

        private void DeleteButtonPressed(object s, DialogClickEventArgs e)
        {
            this.Dismiss(CookbookChapterDialogResult.Delete);
        }

        /// <summary>
        /// Shares its name with DialogFragment.Dismiss but only reports a result; closing is left
        /// to the button or the editor action.
        /// </summary>
        private void Dismiss(CookbookChapterDialogResult result)
        {
            this.Title = this.txtTitle.Text;

            if (this.listener != null)
            {
                // An empty title is reported only for Delete: at index 2 with an empty field, Save
                // sends nothing, while Delete sends the tag, Delete, 2 and an empty title.
                if (!string.IsNullOrEmpty(this.Title) || result == CookbookChapterDialogResult.Delete)
                {
                    // Tag is the DialogTag value when the dialog was shown through AddChapter or
                    // EditChapter.
                    this.listener.CookbookChapterDialogDismissed(this.Tag, result, this.CookbookItemIndex, this.Title);
                }
            }
        }
        
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The as-cast yields null rather than throwing when the context lacks the listener
            // interface.
            this.listener = context as ICookbookChapterDialogListener;
        }
    }
}
