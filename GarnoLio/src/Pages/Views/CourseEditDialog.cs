/*
 * Shows a dialog for renaming or deleting one stored course. Only the course Id travels in the
 * fragment arguments. OnCreate looks the course up in CourseCollection and fills two separate
 * Course objects from it: one keeps the state before editing and one takes the user's changes.
 * OnCreateDialog builds the view from those objects. The Save button, the Delete button, or the
 * keyboard's done action then hands the edited object to the matching Course save or delete
 * method.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Support.V4.App;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace GarnoLio.Pages.Views
{

    public class CourseEditDialog : DialogFragment
    {
        /// <summary>
        /// Tag under which Show adds the fragment to the support fragment manager.
        /// </summary>
        public const string DialogTag = "CourseEditDialog";

        private EditText txtName;

        public string PageTitleText { get; set; }
        public Course OriginalCourse { get; set; }
        public Course EditingCourse { get; set; }

        public static void Show(FragmentActivity activity, Course Course)
        {
            NewInstance(Course).Show(activity.SupportFragmentManager, DialogTag);
        }

        /// <summary>
        /// Only the course Id is stored in the arguments Bundle, so a fragment the system recreates
        /// from its arguments looks the course up again in OnCreate.
        /// </summary>
        public static CourseEditDialog NewInstance(Course Course)
        {
            var args = new Bundle();
            args.PutString("CourseId", Course.Id);

            var fragment = new CourseEditDialog
            {
                Cancelable = true,
                Arguments = args
            };
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Two distinct Course objects are filled from the stored one because
            // SaveCourseFromEdit receives the untouched copy alongside the edited one.
            var selectedCourse = CourseCollection.Instance.GetById(Arguments.GetString("CourseId"));

            var originalCourse = new Course();
            originalCourse.CopyFrom(selectedCourse);

            var editingCourse = new Course();
            editingCourse.CopyFrom(selectedCourse);

            PageTitleText = Localization.Core.AppResources.Settings_Courses_and_Categories_Edit_course;
            OriginalCourse = originalCourse;
            EditingCourse = editingCourse;
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            var dialog = new AlertDialog.Builder(Activity);
            var view = Activity.LayoutInflater.Inflate(Resource.Layout.CourseEditDialog, null);
            dialog.SetView(view);

            view.FindViewById<TextView>(Resource.Id.txtCourseNameLabel).Text = Localization.Core.AppResources.Recipe_Course;
            txtName = view.FindViewById<EditText>(Resource.Id.txtName);
            txtName.EditorAction += editText_EditorAction;
            txtName.SetOnKeyListener(new IgnoreEnterKeyListener());

            // The name is seeded only on first creation. When bundle is non-null, the EditText has
            // already restored what the user typed, and setting Text here would overwrite it.
            if (bundle == null)
            {
                txtName.Text = EditingCourse.Name;
            }
            dialog.SetTitle(PageTitleText);
            dialog.SetPositiveButton(Localization.Core.AppResources.App_Save, SaveButtonPressed);
            // Delete sits on the neutral button. Neither button handler calls Dismiss, because
            // AlertDialog buttons close the dialog themselves after their handler runs.
            dialog.SetNeutralButton(Localization.Core.AppResources.App_Delete, DeleteButtonPressed);

            return dialog.Create();
        }

        public override void OnResume()
        {
            base.OnResume();

            var dialogParams = Dialog.Window.Attributes;
            // Width is 400 dp converted to pixels, capped at the screen width. For example, if 400
            // dp is 1050 px on a 720 px wide screen, the dialog is 720 px wide.
            dialogParams.Width = Math.Min(UI.DPtoPx(400), UI.ScreenWidthPixels);
            Dialog.Window.Attributes = dialogParams;
        }

        private void editText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Handled starts false so other editor actions fall through to default handling. The
            // ImeNull branch acts only on key down, so one hardware Enter press saves once instead
            // of twice. Dismiss is called explicitly because this path does not go through a
            // dialog button.
            e.Handled = false;
            if ((e.ActionId == Android.Views.InputMethods.ImeAction.Done) ||
                (e.ActionId == Android.Views.InputMethods.ImeAction.ImeNull
                    && e.Event.Action == Android.Views.KeyEventActions.Down))
            {
                SaveButtonPressed(null, null);
                e.Handled = true;

                Dismiss();
            }
        }

        private async void SaveButtonPressed(object s, DialogClickEventArgs e)
        {
            // The text is written to EditingCourse before the blank check, so a blank or
            // whitespace-only name changes the in-memory object but nothing is saved.
            EditingCourse.Name = txtName.Text;
            if (string.IsNullOrWhiteSpace(EditingCourse.Name))
            {
                return;
            }
            await EditingCourse.SaveCourseFromEdit(OriginalCourse);
        }

        private async void DeleteButtonPressed(object s, DialogClickEventArgs e)
        {
            await EditingCourse.DeleteCourseFromEdit();
        }
    }
}
