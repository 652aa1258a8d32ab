/*
 * Lets the user change one cookbook and act on it. OnCreate builds EditingCookbook, either from
 * Cookbook.CreateNewCookbook or as a copy of the stored one, then fills the fields and spinners
 * from it. Spinner and colour-grid handlers write straight into that object; the text fields and
 * the cover page switch are read back only by ReadTextFields, before each action. Recipes, cover
 * layout and cover photo are picked on other pages opened for a result, and OnActivityResult
 * merges what they return. Save, Duplicate and Delete in the options menu end the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.DataModel;
using GarnoLio.Pages.Adapters;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Edits a cookbook's name, cover page and page settings, and opens the pages for its
    /// recipes, cover layout and photo, preview, PDF and print. Changes are stored only by Save.
    /// </summary>
    [Activity]
    public class CookbookEditPage : BasePage
    {
        /// <summary>
        /// Request codes let OnActivityResult tell which picker page has returned.
        /// </summary>
        const int RequestCodeRecipes = 1;
        const int RequestCodeCoverPageLayout = 2;
        const int RequestCodeCoverPagePhoto = 3;

        /// <summary>
        /// The working copy that every handler edits; preview, PDF and print all use it as it
        /// stands.
        /// </summary>
        public Cookbook EditingCookbook { get; set; }

        List<CookbookPageSizeItem> pageSizeItems;
        /// <summary>
        /// Kept so a tapped colour can be passed back to the grid's adapter.
        /// </summary>
        CookbookColourAdapter textColourAdapter;

        /// <summary>
        /// Opens the editor on a new cookbook, holding the recipe when one is given. The default
        /// cover photo is loaded first, since a new cookbook takes it.
        /// </summary>
        public static async Task NewCookbook(Activity activity, Recipe recipe = null)
        {
            await Cookbook.EnsureDefaultCookbookCoverPagePhotosInitialised();

            // Only ids cross to the new page; OnCreate adds those recipes to the fresh cookbook.
            var parameters = new CookbookEditPageNavigationParameters
            {
                IsNew = true,
                RecipeIds = recipe != null ? new List<string> { recipe.Id } : new List<string>()
            };
            NavigationHelper.Navigate(activity, typeof(CookbookEditPage), ParameterSerializer.Serialize(parameters));
        }

        public static void EditCookbook(Activity activity, Cookbook cookbook)
        {
            // Only the id is passed; OnCreate looks the cookbook up and copies it.
            var parameters = new CookbookEditPageNavigationParameters { IsNew = false, CookbookId = cookbook.Id };
            NavigationHelper.Navigate(activity, typeof(CookbookEditPage), ParameterSerializer.Serialize(parameters));
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CookbookEdit);

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            var parameters = ParameterSerializer.Deserialize<CookbookEditPageNavigationParameters>(Intent.GetStringExtra("Params"));
            // Starts empty so both branches have an object: the new branch replaces it, and the
            // edit branch fills it by copying.
            this.EditingCookbook = new Cookbook();
            if (parameters.IsNew)
            {
                this.EditingCookbook = Cookbook.CreateNewCookbook();
                // A null id list, which deserialization can produce, adds nothing.
                this.EditingCookbook.AddRecipes(parameters.RecipeIds ?? new List<string>());
                SupportActionBar.Title = AppResources.Cookbook_New_cookbook;
            }
            else
            {
                // A copy is edited, so leaving without saving keeps the stored cookbook as it was.
                this.EditingCookbook.CopyFrom(CookbookCollection.Instance.GetById(parameters.CookbookId));
                SupportActionBar.Title = AppResources.Cookbook_Edit_cookbook;
            }

            FindViewById<EditText>(Resource.Id.edtName).Hint = AppResources.Cookbook_Name;
            FindViewById<EditText>(Resource.Id.edtCoverPageTitle).Hint = AppResources.Cookbook_Title;
            FindViewById<EditText>(Resource.Id.edtCoverPageSubtitle).Hint = AppResources.Cookbook_Subtitle;
            FindViewById<Switch>(Resource.Id.swCoverPage).Text = AppResources.Cookbook_Remove_cover_page;
            FindViewById<Button>(Resource.Id.btnCoverPageLayout).Text = AppResources.Cookbook_Select_cover_page_layout;
            FindViewById<Button>(Resource.Id.btnCoverPagePhoto).Text = AppResources.Cookbook_Select_cover_page_background;
            FindViewById<Button>(Resource.Id.btnPreview).Text = AppResources.Cookbook_Preview;
            FindViewById<Button>(Resource.Id.btnSavePdf).Text = "PDF";
            FindViewById<Button>(Resource.Id.btnPrint).Text = AppResources.App_Print;

            FindViewById<EditText>(Resource.Id.edtName).Text = this.EditingCookbook.Name;
            FindViewById<EditText>(Resource.Id.edtCoverPageTitle).Text = this.EditingCookbook.CoverPageTitle;
            FindViewById<EditText>(Resource.Id.edtCoverPageSubtitle).Text = this.EditingCookbook.CoverPageSubtitle;
            // The switch means "remove", so it shows the inverse of HasCoverPage.
            FindViewById<Switch>(Resource.Id.swCoverPage).Checked = !this.EditingCookbook.HasCoverPage;

            // Built knowing the cookbook's current width and height; the index search below
            // matches on both values, and no match falls back to the first size.
            this.pageSizeItems = CookbookPageSizeItem.CreateCookbookPageSizeItems(this.EditingCookbook.PageWidthInches, this.EditingCookbook.PageHeightInches);
            SetUpSpinner(Resource.Id.spnPageSize, this.pageSizeItems.Select(i => i.Description),
                this.pageSizeItems.FindIndex(i => i.WidthInches == this.EditingCookbook.PageWidthInches && i.HeightInches == this.EditingCookbook.PageHeightInches));
            SetUpSpinner(Resource.Id.spnPageOrientation, CookbookPageOrientationItem.AllItems.Select(i => i.Description),
                CookbookPageOrientationItem.AllItems.FindIndex(i => i.Value == this.EditingCookbook.PageOrientation));
            SetUpSpinner(Resource.Id.spnTableOfContents, CookbookTableOfContentsLayoutItem.AllItems.Select(i => i.Description),
                CookbookTableOfContentsLayoutItem.AllItems.FindIndex(i => i.Value == this.EditingCookbook.TableOfContentsLayout));
            SetUpSpinner(Resource.Id.spnTextSize, CookbookTextSizeItem.AllItems.Select(i => i.Description),
                CookbookTextSizeItem.AllItems.FindIndex(i => i.Value == this.EditingCookbook.TextSize));

            // The font list comes from the device's fonts and the cookbook's current font; if no
            // entry matches, the first one is selected.
            var fontItems = CookbookFontItem.CreateCookbookFontItems(GetSystemFonts(), this.EditingCookbook.Font);
            var spnFont = FindViewById<Spinner>(Resource.Id.spnFont);
            spnFont.Adapter = new DynamicWidthCookbookFontAdapter(this, fontItems, spnFont);
            spnFont.SetSelection(Math.Max(0, fontItems.FindIndex(i => i.Value == this.EditingCookbook.Font)));
            // Attached after SetSelection, so the preset itself doesn't write back; each later
            // selection stores that entry's value.
            spnFont.ItemSelected += (s, e) => this.EditingCookbook.Font = fontItems[e.Position].Value;

            var grdTextColour = FindViewById<GridView>(Resource.Id.grdTextColour);
            // The adapter gets the current colour so it can mark it; TextColour_ItemClick keeps
            // the two in step.
            this.textColourAdapter = new CookbookColourAdapter(this, CookbookColours.TextColours, this.EditingCookbook.TextColour);
            grdTextColour.Adapter = this.textColourAdapter;
            grdTextColour.ItemClick += TextColour_ItemClick;

            // Like the font handler, these come after the presets and write the chosen entry
            // straight into EditingCookbook; a page size sets width and height together.
            FindViewById<Spinner>(Resource.Id.spnPageSize).ItemSelected += (s, e) =>
            {
                this.EditingCookbook.PageWidthInches = this.pageSizeItems[e.Position].WidthInches;
                this.EditingCookbook.PageHeightInches = this.pageSizeItems[e.Position].HeightInches;
            };
            FindViewById<Spinner>(Resource.Id.spnPageOrientation).ItemSelected += (s, e) => this.EditingCookbook.PageOrientation = CookbookPageOrientationItem.AllItems[e.Position].Value;
            FindViewById<Spinner>(Resource.Id.spnTableOfContents).ItemSelected += (s, e) => this.EditingCookbook.TableOfContentsLayout = CookbookTableOfContentsLayoutItem.AllItems[e.Position].Value;
            FindViewById<Spinner>(Resource.Id.spnTextSize).ItemSelected += (s, e) => this.EditingCookbook.TextSize = CookbookTextSizeItem.AllItems[e.Position].Value;

            FindViewById<Button>(Resource.Id.btnRecipes).Click += Recipes_Click;
            // Both picker pages get the cookbook after the typed text is read in, and answer
            // through OnActivityResult with their request code.
            FindViewById<Button>(Resource.Id.btnCoverPageLayout).Click += (s, e) => { ReadTextFields(); CookbookSelectCoverPageLayoutPage.Show(this, this.EditingCookbook, RequestCodeCoverPageLayout); };
            FindViewById<Button>(Resource.Id.btnCoverPagePhoto).Click += (s, e) => { ReadTextFields(); CookbookSelectCoverPagePhotoPage.Show(this, this.EditingCookbook, RequestCodeCoverPagePhoto); };
            FindViewById<Button>(Resource.Id.btnPreview).Click += Preview_Click;
            FindViewById<Button>(Resource.Id.btnSavePdf).Click += SavePdf_Click;
            FindViewById<Button>(Resource.Id.btnPrint).Click += Print_Click;

            // Shows either the add prompt or the chapter and recipe count.
            UpdateRecipesButton();
        }

        /// <summary>
        /// A device without a system font folder offers the default font only.
        /// </summary>
        static List<string> GetSystemFonts()
        {
            try
            {
                return FontUtils.GetSystemFonts();
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                return new List<string>();
            }
        }

        void SetUpSpinner(int resourceId, IEnumerable<string> descriptions, int selectedIndex)
        {
            var spinner = FindViewById<Spinner>(resourceId);
            var adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, descriptions.ToList());
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = adapter;
            // A value missing from the list (index -1) is clamped to the first entry, so the
            // spinner is never left unset.
            spinner.SetSelection(Math.Max(0, selectedIndex));
        }

        void UpdateRecipesButton()
        {
            // A cookbook with no recipes invites adding some; otherwise the button sums up its
            // chapters and recipes.
            FindViewById<Button>(Resource.Id.btnRecipes).Text = this.EditingCookbook.RecipeCount == 0 ? AppResources.Cookbook_Add_recipes : this.EditingCookbook.ChapterAndRecipeCountDescription;
        }

        /// <summary>
        /// The text fields are read into the cookbook before it leaves this page, so the other
        /// pages see what was typed.
        /// </summary>
        void ReadTextFields()
        {
            this.EditingCookbook.Name = FindViewById<EditText>(Resource.Id.edtName).Text;
            this.EditingCookbook.CoverPageTitle = FindViewById<EditText>(Resource.Id.edtCoverPageTitle).Text;
            this.EditingCookbook.CoverPageSubtitle = FindViewById<EditText>(Resource.Id.edtCoverPageSubtitle).Text;
            // Read with the same inversion used when the switch was filled.
            this.EditingCookbook.HasCoverPage = !FindViewById<Switch>(Resource.Id.swCoverPage).Checked;
        }

        void TextColour_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Stores the colour as its integer value, then has the adapter move its mark to the
            // tapped colour.
            this.EditingCookbook.TextColour = CookbookColours.TextColours[e.Position].ToIntValue;
            this.textColourAdapter.UpdateColour(this.EditingCookbook.TextColour);
        }

        void Recipes_Click(object sender, EventArgs e)
        {
            ReadTextFields();
            // The recipes page gets the whole cookbook and returns it through a temp file, which
            // OnActivityResult reads.
            CookbookRecipesPage.Show(this, this.EditingCookbook, RequestCodeRecipes);
        }

        async void Preview_Click(object sender, EventArgs e)
        {
            ReadTextFields();
            // Only a cookbook that CheckHasAnyPages accepts opens the preview; PDF and print use
            // the same check.
            if (await this.EditingCookbook.CheckHasAnyPages(this))
            {
                CookbookPreviewPage.Show(this, this.EditingCookbook);
            }
        }

        /// <summary>
        /// Writes the cookbook as a PDF file in the downloads folder and tells where.
        /// </summary>
        async void SavePdf_Click(object sender, EventArgs e)
        {
            ReadTextFields();
            if (await this.EditingCookbook.CheckHasAnyPages(this))
            {
                var cookbookPrint = new CookbookPrint(this, this.EditingCookbook);
                // The PDF is created off the UI thread, and the returned text, the file's
                // location, is shown in a toast once the await resumes.
                var exportFile = await Task.Run(() => cookbookPrint.CreatePDF(new CancellationTokenSource()));
                ToastHelper.ShowToast(this, exportFile);
            }
        }

        async void Print_Click(object sender, EventArgs e)
        {
            ReadTextFields();
            if (await this.EditingCookbook.CheckHasAnyPages(this))
            {
                // Printing is handed to CookbookPrint, with this page as its activity.
                new CookbookPrint(this, this.EditingCookbook).PrintCookbook();
            }
        }

        /// <summary>
        /// The recipes and cover photo pages hand the cookbook or photo back through temp files;
        /// the cover layout page hands back the layout's value.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled picker, or one that returns no intent, leaves the cookbook unchanged.
            if (resultCode != Result.Ok || data == null)
            {
                return;
            }

            switch (requestCode)
            {
                case RequestCodeRecipes:
                    var cookbookTempFileName = data.GetStringExtra("CookbookTempFileName");
                    // Only CookbookItems are taken from the returned cookbook, so the name, cover
                    // and page settings edited here are kept; the temp file is deleted once read.
                    var updatedCookbook = ObjectSerializer.Deserialize<Cookbook>(FileUtils.GetByteArrayFromTempFilename(cookbookTempFileName));
                    FileUtils.DeleteFile(cookbookTempFileName);
                    this.EditingCookbook.CookbookItems = updatedCookbook.CookbookItems;
                    UpdateRecipesButton();
                    break;

                case RequestCodeCoverPageLayout:
                    // If the extra is absent, GetInt returns the current layout, so nothing
                    // changes.
                    this.EditingCookbook.CoverPageLayout = (CookbookCoverPageLayout)data.Extras.GetInt("CoverPageLayout", (int)this.EditingCookbook.CoverPageLayout);
                    // Picking a layout turns the cover page back on. The switch is unchecked too,
                    // because ReadTextFields later sets HasCoverPage from it and would otherwise
                    // undo this.
                    this.EditingCookbook.HasCoverPage = true;
                    FindViewById<Switch>(Resource.Id.swCoverPage).Checked = false;
                    break;

                case RequestCodeCoverPagePhoto:
                    SetCoverPagePhoto(data.GetStringExtra("CookbookCoverPagePhotoTmpFile"));
                    break;
            }
        }

        /// <summary>
        /// No temp file means the cover is chosen without a photo.
        /// </summary>
        async void SetCoverPagePhoto(string photoTempFileName)
        {
            if (string.IsNullOrEmpty(photoTempFileName))
            {
                // Both the photo and its thumbnail are cleared, so neither is left showing the old
                // picture.
                this.EditingCookbook.ClearCoverPagePhoto();
                this.EditingCookbook.CoverPagePhotoThumbnail = null;
                return;
            }

            // The temp file holds the serialized photo bytes. The full photo is stored, and from
            // it a thumbnail no larger than the cookbook's maximum width and height is made.
            var photo = ObjectSerializer.Deserialize<byte[]>(FileUtils.GetByteArrayFromTempFilename(photoTempFileName));
            this.EditingCookbook.CoverPagePhoto = photo;
            // The thumbnail is set when this await finishes, after OnActivityResult has already
            // returned.
            this.EditingCookbook.CoverPagePhotoThumbnail = await ServiceLocator.ImageUtils.GetCookbookCoverPagePhotoThumbnailData(photo, Cookbook.CookbookCoverPagePhotoThumbnailMaxWidthHeight);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            this.MenuInflater.Inflate(Resource.Menu.menu_cookbook_edit, menu);
            // The titles are set in code from localized strings.
            menu.FindItem(Resource.Id.menuItem_save).SetTitle(AppResources.App_Save);
            menu.FindItem(Resource.Id.menuItem_duplicate).SetTitle(AppResources.Cookbook_Duplicate_cookbook);
            menu.FindItem(Resource.Id.menuItem_delete).SetTitle(AppResources.Cookbook_Delete_cookbook);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuItem_save:
                    Save();
                    return true;
                case Resource.Id.menuItem_duplicate:
                    Duplicate();
                    return true;
                case Resource.Id.menuItem_delete:
                    Delete();
                    return true;
            }
            // Other items, such as the Up button, go to the base class.
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Stores the cookbook, and its page settings as the defaults of the next cookbook.
        /// </summary>
        async void Save()
        {
            // The typed text is read in first, and the page closes only after SaveChanges
            // finishes.
            ReadTextFields();
            this.EditingCookbook.SaveDefaultsToAppSettings();
            await this.EditingCookbook.SaveChanges();
            Finish();
        }

        async void Duplicate()
        {
            // The duplicate is made from the edited state, typed text included, and saved on its
            // own; EditingCookbook itself isn't saved, and the toast names the copy.
            ReadTextFields();
            var duplicateCookbook = this.EditingCookbook.DuplicateCookbook();
            await duplicateCookbook.SaveChanges();
            ToastHelper.ShowToast(this, duplicateCookbook.Name);
            Finish();
        }

        async void Delete()
        {
            // The text fields aren't read, since the cookbook is removed; the page closes after
            // the delete completes.
            await this.EditingCookbook.DeleteCookbook();
            Finish();
        }
    }
}
