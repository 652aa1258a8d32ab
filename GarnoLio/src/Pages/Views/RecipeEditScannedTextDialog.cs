/*
 * Shows a scanned photo together with the text read from it for one recipe property, and lets the
 * user accept, edit or cancel that text. NewInstance packs the property, the text and the photo
 * bytes into the arguments, and OnCreate unpacks them. OnCreateDialog builds the view and sizes
 * the text box and the photo from measured heights so that both fit on the screen. When the
 * property is ExtractProperty.None, only the photo is shown. The bitmap is released in OnStop and
 * decoded again in OnStart, both buttons report to the host through
 * IRecipeEditScannedTextDialogListener, and OnTouch stops the surrounding view from scrolling
 * while the user drags inside the focused text box.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using Localization.Core;

namespace GarnoLio.Pages.Views
{
    /// <summary>
    /// Dialog to preview a scanned photo and confirm or edit the text scanned from it.
    /// </summary>
    public class RecipeEditScannedTextDialog : Android.Support.V4.App.DialogFragment, View.IOnTouchListener
    {
        public const string DialogTag = "RecipeEditScannedTextDialog";
        /// <summary>
        /// Taken from the host context in OnAttach. It is null when the host does not implement the
        /// interface, and then neither button reports anything.
        /// </summary>
        private IRecipeEditScannedTextDialogListener listener;
        private TextView lblScannedText;
        private EditText txtScannedText;
        private ScaleImageView imgPhoto;
        /// <summary>
        /// Set by OnStop after the bitmap is released, so that OnStart knows to decode the photo
        /// again. It is false before the first stop, when OnCreateDialog has already loaded the
        /// photo.
        /// </summary>
        private bool photoRecycled;

        private string pageTitleText;
        public string PageTitleText { get { return pageTitleText; } set { pageTitleText = value; } }

        /// <summary>
        /// 550 dp in pixels, capped at the screen width. The height calculations below use the same
        /// value, so widths measured there match the final window set in OnResume.
        /// </summary>
        public int DialogWidth => Math.Min(UI.DPtoPx(550), UI.ScreenWidthPixels);

        private ExtractProperty extractProperty;
        public ExtractProperty ExtractProperty { get { return extractProperty; } set { extractProperty = value; } }

        private string scannedText;
        public string ScannedText { get { return scannedText; } set { scannedText = value; } }

        private byte[] photo;
        public byte[] Photo { get { return photo; } set { photo = value; } }

        public static void Show(FragmentActivity activity, ExtractProperty extractProperty, string scannedText, byte[] photo)
        {
            var fragment = RecipeEditScannedTextDialog.NewInstance(extractProperty, scannedText, photo);
            fragment.Show(activity.SupportFragmentManager, DialogTag);
        }

        public static RecipeEditScannedTextDialog NewInstance(ExtractProperty extractProperty, string scannedText, byte[] photo)
        {
            var bundle = new Bundle();
            bundle.PutInt("ExtractProperty", (int)extractProperty);
            bundle.PutString("ScannedText", scannedText);
            // The whole photo is stored in the arguments, so it is still available when the
            // fragment is recreated.
            bundle.PutByteArray("Photo", photo);

            var fragment = new RecipeEditScannedTextDialog();
            fragment.Cancelable = true;
            fragment.Arguments = bundle;

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.ExtractProperty = (ExtractProperty)this.Arguments.GetInt("ExtractProperty");
            this.ScannedText = this.Arguments.GetString("ScannedText");
            this.Photo = this.Arguments.GetByteArray("Photo");

            // None means there is no text to edit, so the plain preview title is used; any other
            // property gets the edit title.
            this.PageTitleText = (extractProperty == Core.Interface.DataModel.ExtractProperty.None) ? AppResources.RecipeScan_Preview : AppResources.RecipeScan_Preview_Edit;
        }

        public override Dialog OnCreateDialog(Bundle bundle)
        {
            base.OnCreateDialog(bundle);

            var dialogBuilder = new AlertDialog.Builder(Activity);

            var view = this.Activity.LayoutInflater.Inflate(Resource.Layout.recipe_edit_scanned_text, null);

            this.txtScannedText = view.FindViewById<EditText>(Resource.Id.txtScannedText);
            // The fragment itself receives touches on the text box; see OnTouch.
            this.txtScannedText.SetOnTouchListener(this);
            this.lblScannedText = view.FindViewById<TextView>(Resource.Id.lblScannedText);

            dialogBuilder.SetView(view);

            if (this.ExtractProperty != Core.Interface.DataModel.ExtractProperty.None)
            {
                // The label, the maximum length and the line-break rule all come from the property
                // being edited.
                this.lblScannedText.Text = RecipeScannerBase.GetLabelForExtractProperty(this.ExtractProperty);
                this.txtScannedText.SetFilters(new[] { new Android.Text.InputFilterLengthFilter(RecipeScannerBase.GetMaximumLengthForExtractProperty(this.ExtractProperty)) });

                // The box is made single-line when line breaks are not allowed; otherwise the
                // multi-line flag is added to its existing input type.
                if (!RecipeScannerBase.AllowLineBreaksForExtractProperty(this.ExtractProperty))
                    this.txtScannedText.SetSingleLine();
                else
                    this.txtScannedText.InputType |= Android.Text.InputTypes.TextFlagMultiLine;
            }
            else
            {
                // With no property, both the label and the text box are hidden, leaving only the
                // photo.
                this.lblScannedText.Visibility = ViewStates.Gone;
                this.txtScannedText.Visibility = ViewStates.Gone;
            }

            this.imgPhoto = view.FindViewById<ScaleImageView>(Resource.Id.imgPhoto);
            // The photo is decoded before the layout calculation below, which reads the drawable's
            // intrinsic size.
            ImageUtils.SetImageViewBitmapFromData(this.imgPhoto, this.Photo, 0, Android.Graphics.Bitmap.Config.Argb8888);
            this.imgPhoto.ZoomToFillWidthOnLoad = true;
            this.imgPhoto.MaxScale = 1000;

            var instanceState = bundle;
            // On first creation the box receives the scanned text; after recreation the EditText
            // restores its own content.
            if (instanceState == null && this.txtScannedText != null)
                this.txtScannedText.Text = this.ScannedText;

            // These three values are passed through UI.DPtoPx before use. The first is subtracted
            // on both sides of the width and twice from the height; the other two are each taken
            // once from the screen height.
            int globalMarginInPixels = 16;
            int normalMarginInPixels = 100;
            int photoMarginInPixels = 100;

            // Calculate the heights of each View so that the photo is subject to stretching and
            // compressing in the event of a short screen.
            var lblParams = (ViewGroup.MarginLayoutParams)this.lblScannedText.LayoutParameters;
            int lblMarginL = lblParams.LeftMargin;
            int lblMarginR = lblParams.RightMargin;

            //   measure lblScannedText so that we know its dimensions
            var lblWidthSpec = View.MeasureSpec.MakeMeasureSpec(this.DialogWidth - UI.DPtoPx(globalMarginInPixels) * 2 - lblMarginL - lblMarginR, MeasureSpecMode.Exactly);
            var lblHeightSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            this.lblScannedText.Measure(lblWidthSpec, lblHeightSpec);
            var lblHeight = this.lblScannedText.MeasuredHeight;

            var txtParams = (ViewGroup.MarginLayoutParams)this.txtScannedText.LayoutParameters;
            int txtMarginL = txtParams.LeftMargin;
            int txtMarginR = txtParams.RightMargin;

            //    measure txtScannedText so that we know its desired size.
            var txtWidthSpec = View.MeasureSpec.MakeMeasureSpec(this.DialogWidth - UI.DPtoPx(globalMarginInPixels) * 2 - txtMarginL - txtMarginR, MeasureSpecMode.Exactly);
            var txtHeightSpec = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            this.txtScannedText.Measure(txtWidthSpec, txtHeightSpec);
            var txtHeight = this.txtScannedText.MeasuredHeight;

            var imgParams = (ViewGroup.MarginLayoutParams)this.imgPhoto.LayoutParameters;
            int imgMarginL = imgParams.LeftMargin;
            int imgMarginR = imgParams.RightMargin;
            int imgMarginT = imgParams.TopMargin;

            // Example with a 1920 px screen, 3 px per dp and a 60 px label: 1920 − 96 − 300 − 60 −
            // 300 leaves 1164 px for the text box and the photo.
            int viewSpace = UI.ScreenHeightPixels
                - UI.DPtoPx(globalMarginInPixels) * 2
                - UI.DPtoPx(normalMarginInPixels)
                - lblHeight
                - UI.DPtoPx(photoMarginInPixels);

            //    txtScannedText may take at most half of the space left for it and the photo.
            int maxTxtScannedTextHeight = (viewSpace - imgMarginT) / 2;

            double photoHeight = 0;

            if (this.extractProperty != ExtractProperty.None)
            {
                // An upper bound on the height of txtScannedText is applied.
                double txtScannedTextHeight = Math.Min(txtHeight, maxTxtScannedTextHeight);
                txtParams.Height = (int)txtScannedTextHeight;
                // The photo gets the rest: 1164 − 200 − 24 gives 940 px.
                photoHeight = viewSpace - txtScannedTextHeight - imgMarginT;
            }
            else
            {
                // With no text box shown, the photo may use the whole space.
                photoHeight = viewSpace;
            }

            // Resize the photo based on the space available
            double photoDisplayHeight = Math.Min(((double)(DialogWidth - UI.DPtoPx(globalMarginInPixels) * 2 - imgMarginL - imgMarginR)) * ((double)this.imgPhoto.Drawable.IntrinsicHeight / (double)this.imgPhoto.Drawable.IntrinsicWidth), photoHeight);
            imgParams.Height = (int)photoDisplayHeight;

            dialogBuilder.SetTitle(this.PageTitleText);
            dialogBuilder.SetPositiveButton(AppResources.App_Accept, AcceptButtonPressed);
            // Cancel uses the neutral button slot, next to the positive Accept button.
            dialogBuilder.SetNeutralButton(AppResources.App_Cancel, CancelButtonPressed);

            return dialogBuilder.Create();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Shrink DialogFragment to fit within screen
            var windowAttributes = this.Dialog.Window.Attributes;
            windowAttributes.Width = this.DialogWidth;
            this.Dialog.Window.Attributes = windowAttributes;

            // Resize the window when the soft keyboard is shown
            this.Dialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
        }

        public override void OnStart()
        {
            base.OnStart();

            // The null check covers a start before OnCreateDialog has found the image view.
            if (this.photoRecycled && this.imgPhoto != null)
            {
                ImageUtils.SetImageViewBitmapFromData(this.imgPhoto, this.Photo, 0, Android.Graphics.Bitmap.Config.Argb8888);
                this.photoRecycled = false;
            }
        }

        public override void OnStop()
        {
            base.OnStop();

            // Bitmap is released when the dialog stops; it is decoded again when the dialog
            // starts again.
            BitmapUtils.RecycleBitmap(this.imgPhoto);
            this.photoRecycled = true;
        }

        private void AcceptButtonPressed(Object s, DialogClickEventArgs e)
        {
            if (this.listener != null)
            {
                // With None, the hidden text box still holds the original scanned text, so Accept
                // returns that text unchanged.
                this.listener.RecipeEditScannedTextDialogDismissed(RecipeEditScannedTextDialogResult.Accept, this.txtScannedText?.Text);
                // The keyboard is hidden only when a listener is present.
                KeyboardHelper.HideKeyboardFromDialog(this.Context, this.txtScannedText);
            }
        }

        private void CancelButtonPressed(Object s, DialogClickEventArgs e)
        {
            // Forward cancel events with an empty string
            if (this.listener != null)
            {
                this.listener.RecipeEditScannedTextDialogDismissed(RecipeEditScannedTextDialogResult.Cancel, string.Empty);
                KeyboardHelper.HideKeyboardFromDialog(this.Context, this.txtScannedText);
            }
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            this.listener = context as IRecipeEditScannedTextDialogListener;
        }

        /// <summary>
        /// Override to capture when a down press on the multi-line textbox has occurred
        /// If such an event occurs, notify our parent that we do not want to intercept
        /// any touch events until the up press on the text box.
        /// Not taking this approach results in the page trying to scroll while also
        /// trying to move the text box cursor, which does not provide a pleasant user
        /// experience.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            // Touches are handled this way only while the box has focus; before that, the parent
            // may still scroll.
            if (this.txtScannedText.HasFocus)
            {
                v.Parent.RequestDisallowInterceptTouchEvent(true);
                // Masking removes the pointer-index bits, so only the action kind is compared with
                // Up; on Up the parent may intercept touches again.
                if ((((int)e.Action) & ((int)MotionEventActions.Mask)) == ((int)MotionEventActions.Up))
                    v.Parent.RequestDisallowInterceptTouchEvent(false);
            }

            // Returning false leaves the event to the text box, so moving the cursor and selecting
            // text still work.
            return false;
        }
    }
}
