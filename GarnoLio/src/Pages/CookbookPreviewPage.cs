using System;
using System.Threading;
using System.Threading.Tasks;

using System.Collections.Generic;

using Android.App;

using Android.OS;

using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Graphics;

using Localization.Core;

using GarnoLio.Common;
using GarnoLio.Core.Common;

using GarnoLio.Core.DataModel;
using GarnoLio.DataModel;

using AlertDialog = Android.App.AlertDialog;
using Android.Graphics.Pdf;
using Android.Content.Res;
using Android.Provider;
using Android.Runtime;
using Android.Support.V7.App;
using Environment = System.Environment;

namespace GarnoLio.Pages
{
    [Activity]
    public class CookbookPreviewPage : BasePage
    {
        private const string CookbookTempFileName = "CookbookPreviewPageCookbook.tmp";

        /// <summary>
        /// Gets or sets the EditingCookbook.
        /// The EditingCookbook.
        /// </summary>
        public Cookbook EditingCookbook { get; set; }

        public List<Bitmap> Pages
        {
            get { return pages; }
            set { SetProperty(ref pages, value); }
        }
        private List<Bitmap> pages;

        public int PageCount
        {
            get { return pageCount; }
            set { SetProperty(ref pageCount, value); }
        }
        private int pageCount;

        public int RenderedPageCount
        {
            get { return renderedPageCount; }
            set { SetProperty(ref renderedPageCount, value); }
        }
        private int renderedPageCount;

        public int PageNumber
        {
            get { return pageNumber; }
            set { SetProperty(ref pageNumber, value); }
        }
        private int pageNumber;

        public int PageDisplayNumber
        {
            // PageNumber is zero-based; this is the one-based value shown to the user, so index 0
            // shows as 1.
            get { return pageNumber + 1; }
        }

        public bool IsPrevPageEnabled
        {
            get { return this.PageNumber > 0; }
        }

        public bool IsNextPageEnabled
        {
            // With PageCount at 0 this is false, since 0 is not less than -1; with 5 pages the
            // last allowed index is 4.
            get { return this.PageNumber < this.PageCount - 1; }
        }

        LinearLayout lnrMain;
        TextView txtPageDisplayNumber, txtPageCount;
        ImageButton btnPreviousPage, btnNextPage;
        ImageView imgPage;

        CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// Initiate page navigation to create the preview.
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="cookbook"></param>
        public static void Show(Activity activity, Cookbook cookbook)
        {
            // Transfer the cookbook data to the preview page.
            // Save the cookbook that is going to be used to preview as a temporary file.
            byte[] transferData = ObjectSerializer.Serialize(cookbook);
            // The cookbook goes through a temp file rather than the intent, and OnCreate reads it
            // back under the same name; calling Show again overwrites it.
            FileUtils.CreateTempFileFromByteArray(CookbookTempFileName, transferData);

            NavigationHelper.Navigate(activity, typeof(CookbookPreviewPage));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Set our view from the "From_Preview_Page_BookCover" layout resource
            SetContentView(Resource.Layout.From_Preview_Page_BookCover);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            // Enable the back arrow button.
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // Initialize the page title.
            this.SupportActionBar.Title = AppResources.Cookbook_Preview;

            // Load the cookbook data to be displayed.
            // Retrieve the cookbook as a temporary file.
            Cookbook transferData = ObjectSerializer.Deserialize<Cookbook>(FileUtils.GetByteArrayFromTempFilename(CookbookTempFileName));
            // Copies the data into a new instance so the preview edits its own Cookbook, not the
            // deserialized object.
            this.EditingCookbook = new Cookbook();
            this.EditingCookbook.CopyFrom(transferData);

            this.lnrMain = FindViewById<LinearLayout>(Resource.Id.lnrMain);
            this.txtPageDisplayNumber = FindViewById<TextView>(Resource.Id.txtPageDisplayNumber);
            this.txtPageCount = FindViewById<TextView>(Resource.Id.txtPageCount);

            this.btnPreviousPage = FindViewById<ImageButton>(Resource.Id.btnPreviousPage);
            this.btnPreviousPage.SetColorFilter(AppTheme.Instance.ImageButtonColour);
            this.btnPreviousPage.Click += PreviousPage_Click;

            this.btnNextPage = FindViewById<ImageButton>(Resource.Id.btnNextPage);
            this.btnNextPage.SetColorFilter(AppTheme.Instance.ImageButtonColour);
            this.btnNextPage.Click += NextPage_Click;

            this.imgPage = FindViewById<ImageView>(Resource.Id.imgPage);
        }

        /// <summary>
        /// Preview creation starts here, after the window is attached, rather than in OnCreate.
        /// </summary>
        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

            // Add a slight delay in creating the preview to make sure all UI elements are visible
            // before doing the work to prepare the preview. This will create a smoother transition.
            new Handler().Post(async () =>
            {
                await CreatePreview();
            });
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Change the layout for landscape mode, to make the width fill the page.
            ViewGroup.LayoutParams layoutParams = imgPage.LayoutParameters;

            // Portrait fills the width and lets the height follow; any other orientation fills the
            // height instead, so the page fits the screen.
            if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Portrait)
            {
                layoutParams.Width = ViewGroup.LayoutParams.MatchParent;
                layoutParams.Height = ViewGroup.LayoutParams.WrapContent;
            }
            else
            {
                layoutParams.Width = ViewGroup.LayoutParams.WrapContent;
                layoutParams.Height = ViewGroup.LayoutParams.MatchParent;
            }
        }

        /// <summary>
        /// Create a preview of the cookbook.
        /// </summary>
        private async Task CreatePreview()
        {
            // A new source is created on every call, and OnBackPressed cancels whichever one is
            // current.
            this.cancellationTokenSource = new CancellationTokenSource();
            PopupWindow popup = null;

            try
            {
                // Display an indeterminate progress indicator while the cookbook to be printed is assembled if the user has enabled it.
                if (EditingCookbook.ShowProgressIndicatorWhenCreating == true)
                {
                    popup = PopupHelper.ShowProgressPopup(this, AppResources.Cookbook_Creating_preview);
                }
                
                // Prepare the controls to a state before the preview becomes available.
                this.lnrMain.Visibility = ViewStates.Gone;

                // Create a preview of the cookbook.
                await Task.Run(() =>
                {
                    // This runs on a worker thread and assigns the Pages and PageCount properties
                    // from there, so anything raised by SetProperty fires off the UI thread.
                    CookbookPrint cookbookPrint = new CookbookPrint(this, this.EditingCookbook);
                    (this.Pages, this.PageCount) = cookbookPrint.CreateCookbookPreview(this.cancellationTokenSource);
                }, this.cancellationTokenSource.Token);

                // Show the page preview.
                this.lnrMain.Visibility = ViewStates.Visible;
                // RenderedPageCount can be lower than PageCount when rendering stops early; it
                // caps how far the next button moves, while PageCount is only shown as the total.
                this.RenderedPageCount = this.Pages.Count;
                DisplayPage();

                // Dismiss the progress indicator.
                if (popup != null)
                {
                    popup.Dismiss();
                }
            }
            // User has canceled the preview.
            catch (OperationCanceledException)
            {
                // Dismiss the progress indicator.
                if (popup != null)
                {
                    popup.Dismiss();
                }
                // Cancellation is expected when the user backs out, so no message is shown.
                return;
            }
            // An issue occurred while creating the preview.
            catch (Exception exception)
            {
                // Dismiss the progress indicator.
                if (popup != null)
                {
                    popup.Dismiss();
                }

                // The message box is awaited before returning, so the error is shown while the
                // page is still open.
                await MessageBoxUtils.ShowMessageBox(this, exception.Message, AppResources.Cookbook_Creating_preview);
                return;
            }

            // Cleared only on success; the cancel and error paths return early, so OnBackPressed
            // can still cancel that source afterwards.
            this.cancellationTokenSource = null;
        }

        /// <summary>
        /// Display the specified preview page.
        /// </summary>
        private void DisplayPage()
        {
            this.txtPageDisplayNumber.Text = this.PageDisplayNumber.ToString();
            this.txtPageCount.Text = this.PageCount.ToString();

            // Some pages may still be in the process of being rendered.
            if (this.PageNumber < this.Pages.Count)
            {
                this.imgPage.SetImageBitmap(this.Pages[this.pageNumber]);
            }
        }

        private void PreviousPage_Click(object sender, EventArgs e)
        {
            // Stops at the first page so PageNumber never goes negative.
            if (this.IsPrevPageEnabled == true)
            {
                this.PageNumber--;
                DisplayPage();
            }
        }

        private void NextPage_Click(object sender, EventArgs e)
        {
            if (this.IsNextPageEnabled == true)
            {
                // Display what has been rendered first.
                if (this.PageNumber < this.RenderedPageCount - 1)
                {
                    this.PageNumber++;
                    DisplayPage();

                    return;
                }

                // Inform the user if all the pages have been rendered.
                MessageBoxUtils.ShowMessageBox(this, AppResources.Cookbook_To_view_all_pages_save_the_cookbook_as_a_PDF_file_or_print_the_cookbook, 
                    AppResources.Cookbook_End_of_preview);
            }
        }

        public override void OnBackPressed()
        {
            // Cancel any rendering tasks if the User attempts to navigate away while still rendering.
            if (this.cancellationTokenSource != null)
            {
                // Cancelling marks the token; the render stops only where CreateCookbookPreview
                // checks it, or before Task.Run starts the work.
                this.cancellationTokenSource.Cancel();
                this.cancellationTokenSource = null;
            }

            // Cleanup.
            FileUtils.DeleteFile(CookbookTempFileName);

            // Navigate away from the preview page.
            base.OnBackPressed();
        }
    }
}
