/*
 * Edits the items of one cookbook (recipes, chapters and text pages) and returns the edited
 * cookbook to the page that opened it. The cookbook moves between pages as a serialized temp file
 * rather than an intent extra. Show writes the file and starts this page for a result. OnCreate
 * reads the file into EditingCookbook. OnSaveInstanceState and OnBackPressed write the current
 * state back to the same file, and the back path also reports the file name in the result. Changes
 * from the add-recipes page come back through OnActivityResult. The chapter and text-page dialogs
 * report through the listener callbacks, which pass the item index and the entered title.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Android.Widget;
using Localization.Core;
using GarnoLio.Common;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;
using GarnoLio.Pages.Views;
using Color = Android.Graphics.Color;

namespace GarnoLio.Pages
{
    [Activity]
    public class CookbookRecipesPage : BasePage, IItemMoved, ICookbookChapterDialogListener, ICookbookTextPageDialogListener
    {
        /// <summary>
        /// One fixed name is used by Show, OnCreate, OnSaveInstanceState and OnBackPressed, so all
        /// of them read and write the same single file.
        /// </summary>
        const string CookbookTempFileName = "CookbookRecipesPageCookbook.tmp";

        Cookbook editingCookbook;
        public Cookbook EditingCookbook
        {
            get { return this.editingCookbook; }
            set { this.SetProperty(ref this.editingCookbook, value); }
        }

        Android.Support.V7.Widget.RecyclerView lvwCookbookItems;
        CookbookItemsRecyclerListAdapter cookbookItemsAdapter;
        Android.Support.V7.Widget.Helper.ItemTouchHelper mItemTouchHelper;

        /// <summary>
        /// The cookbook is serialized to the shared temp file instead of being put in the intent;
        /// OnCreate of the new page reads it back from there.
        /// </summary>
        public static void Show(Activity activity, Cookbook cookbook, int requestCode)
        {
            var serializedCookbook = ObjectSerializer.Serialize(cookbook);
            FileUtils.CreateTempFileFromByteArray(CookbookTempFileName, serializedCookbook);

            Intent intent = new Intent(activity, typeof(CookbookRecipesPage));
            NavigationHelper.NavigateForResult(activity, intent, requestCode);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CookbookRecipes);

            SetSupportActionBar(this.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            this.SupportActionBar.Title = AppResources.App_Recipes;

            // After Show this is the cookbook the caller passed in. After the activity is
            // recreated it is the state last written by OnSaveInstanceState. Its contents are
            // copied into a new Cookbook, which all later edits change.
            var serializedCookbook = FileUtils.GetByteArrayFromTempFilename(CookbookTempFileName);
            var cookbook = ObjectSerializer.Deserialize<Cookbook>(serializedCookbook);
            this.EditingCookbook = new Cookbook();
            this.EditingCookbook.CopyFrom(cookbook);

            this.FindViewById<Button>(Resource.Id.btnAddRecipes).Text = "+ " + AppResources.App_Recipes;
            this.FindViewById<Button>(Resource.Id.btnAddChapter).Text = "+ " + AppResources.Cookbook_Chapter;
            this.FindViewById<Button>(Resource.Id.btnAddTextPage).Text = "+ " + AppResources.Cookbook_Text_page;

            this.FindViewById<Button>(Resource.Id.btnAddRecipes).Click += AddRecipes_Click;
            this.FindViewById<Button>(Resource.Id.btnAddChapter).Click += AddChapter_Click;
            this.FindViewById<Button>(Resource.Id.btnAddTextPage).Click += AddTextPage_Click;

            this.lvwCookbookItems = this.FindViewById<Android.Support.V7.Widget.RecyclerView>(Resource.Id.lvwCookbookItems);
            lvwCookbookItems.HasFixedSize = true;
            lvwCookbookItems.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(this));

            // Sets the title from the item count; for example, a cookbook with 0 recipes shows the
            // plain "Recipes" title.
            this.UpdateRecipesTitle();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // The adapter and drag helper are built only on the first resume. Later resumes, such
            // as the return from the add-recipes page, only pass the current items to the existing
            // adapter.
            if (this.lvwCookbookItems.GetAdapter() == null)
            {
                this.cookbookItemsAdapter = new CookbookItemsRecyclerListAdapter(this, this, this.EditingCookbook.CookbookItems, this.EditCookbookItem, this.DeleteCookbookItem);
                this.lvwCookbookItems.SetAdapter(this.cookbookItemsAdapter);

                ItemTouchHelperCallback callback = new ItemTouchHelperCallback(this.cookbookItemsAdapter);
                // A long press starts a drag. When an item is dropped, the adapter reports the
                // move through Moved.
                callback.SetLongPressDragEnabled(true);
                this.mItemTouchHelper = new Android.Support.V7.Widget.Helper.ItemTouchHelper(callback);
                this.mItemTouchHelper.AttachToRecyclerView(this.lvwCookbookItems);
            }
            else
            {
                this.UpdateCookbookItemsAdapterDataSet();
            }
        }

        /// <summary>
        /// The file is written before the base call, so a recreated page reads the edits made so
        /// far in OnCreate instead of the cookbook first passed to Show.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            //Serialize and save the Cookbook
            var serializedCookbook = ObjectSerializer.Serialize(this.EditingCookbook);
            FileUtils.CreateTempFileFromByteArray(CookbookTempFileName, serializedCookbook);

            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Back is the only path here that returns a result. The current cookbook is written to the
        /// temp file, and its name is returned under "CookbookTempFileName", the same extra this
        /// page reads in OnActivityResult.
        /// </summary>
        public override void OnBackPressed()
        {
            //Serialize and save the Cookbook
            var serializedCookbook = ObjectSerializer.Serialize(this.EditingCookbook);
            FileUtils.CreateTempFileFromByteArray(CookbookTempFileName, serializedCookbook);

            var intent = new Intent();
            intent.PutExtra("CookbookTempFileName", CookbookTempFileName);
            SetResult(Result.Ok, intent);

            base.OnBackPressed();
        }

        void UpdateRecipesTitle()
        {
            // RecipeCount 0 gives the generic title; any other count uses the cookbook's
            // chapter-and-recipe description.
            this.SupportActionBar.Title = this.EditingCookbook.RecipeCount == 0 ? AppResources.App_Recipes : this.EditingCookbook.ChapterAndRecipeCountDescription;
        }

        void AddRecipes_Click(object sender, EventArgs e)
        {
            // The add-recipes page gets the cookbook being edited; its result is handled in
            // OnActivityResult.
            CookbookAddRecipesPage.Show(this, this.EditingCookbook);
        }

        void AddChapter_Click(object sender, EventArgs e)
        {
            CookbookChapterDialog.AddChapter(this);
        }

        void AddTextPage_Click(object sender, EventArgs e)
        {
            CookbookTextPageDialog.AddTextPage(this);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // requestCode is not checked, so any Ok result is read as a cookbook temp file
            // returned under "CookbookTempFileName".
            if (resultCode == Result.Ok)
            {
                var cookbookTempFileName = data.GetStringExtra("CookbookTempFileName");
                var serializedCookbook = FileUtils.GetByteArrayFromTempFilename(cookbookTempFileName);
                var updatedCookbook = ObjectSerializer.Deserialize<Cookbook>(serializedCookbook);
                // The returned file is deleted once read. Only the item list is taken from it, so
                // other fields of EditingCookbook stay as they were.
                FileUtils.DeleteFile(cookbookTempFileName);

                this.EditingCookbook.CookbookItems = updatedCookbook.CookbookItems;
                this.UpdateRecipesTitle();
            }
        }

        /// <summary>
        /// Only chapters and text pages open an edit dialog; items of other types do nothing here.
        /// The index is passed along so the dialog's callback can find the same item.
        /// </summary>
        void EditCookbookItem(int cookbookItemIndex)
        {
            var cookbookItem = this.EditingCookbook.CookbookItems[cookbookItemIndex];

            if (cookbookItem.ItemType == CookbookItemType.Chapter)
            {
                CookbookChapterDialog.EditChapter(this, cookbookItemIndex, cookbookItem.Title);
            }
            else if (cookbookItem.ItemType == CookbookItemType.TextPage)
            {
                CookbookTextPageDialog.EditTextPage(this, cookbookItemIndex, cookbookItem.Title);
            }
        }

        void DeleteCookbookItem(int cookbookItemIndex)
        {
            var cookbookItem = this.EditingCookbook.CookbookItems[cookbookItemIndex];
            // The item is removed through DeleteRecipe, then the list and title are refreshed to
            // match the new contents.
            this.EditingCookbook.DeleteRecipe(cookbookItem);

            this.UpdateCookbookItemsAdapterDataSet();
            this.UpdateRecipesTitle();
        }

        void UpdateCookbookItemsAdapterDataSet()
        {
            // The adapter exists only after the first OnResume; before that there is no list to
            // refresh.
            if (this.cookbookItemsAdapter != null)
            {
                this.cookbookItemsAdapter.UpdateDataSet(this.EditingCookbook.CookbookItems);
            }
        }

        #region IItemMoved

        /// <summary>
        /// from and to are not used here; after any move the cookbook is asked to reorder its
        /// items.
        /// </summary>
        public void Moved(int from, int to)
        {
            this.EditingCookbook.ReorderCookbookItems();
        }

        #endregion

        #region ICookbookChapterDialogListener

        /// <summary>
        /// On Save, an index of 0 or more updates that chapter's title and a negative index adds a
        /// new chapter; for example, index 2 with "Desserts" renames item 2, and index -1 adds a
        /// chapter. Any other result deletes the chapter at the index.
        /// </summary>
        public void CookbookChapterDialogDismissed(string tag, CookbookChapterDialogResult result, int cookbookItemIndex, string title)
        {
            if (result == CookbookChapterDialogResult.Save)
            {
                if (cookbookItemIndex >= 0)
                {
                    this.EditingCookbook.UpdateChapter(this.EditingCookbook.CookbookItems[cookbookItemIndex], title);
                }
                else
                {
                    this.EditingCookbook.AddChapter(title);
                }
            }
            else //Deleted
            {
                this.EditingCookbook.DeleteChapter(this.EditingCookbook.CookbookItems[cookbookItemIndex]);
            }

            this.UpdateCookbookItemsAdapterDataSet();
            this.UpdateRecipesTitle();
        }

        #endregion

        #region ICookbookTextPageDialogListener

        /// <summary>
        /// Follows the same index rules as the chapter callback. Unlike that callback, only the
        /// list is refreshed here and the action bar title is left unchanged.
        /// </summary>
        public void CookbookTextPageDialogDismissed(string tag, CookbookTextPageDialogResult result, int cookbookItemIndex, string title)
        {
            if (result == CookbookTextPageDialogResult.Save)
            {
                if (cookbookItemIndex >= 0)
                {
                    this.EditingCookbook.UpdateTextPage(this.EditingCookbook.CookbookItems[cookbookItemIndex], title);
                }
                else
                {
                    this.EditingCookbook.AddTextPage(title);
                }
            }
            else //Deleted
            {
                this.EditingCookbook.DeleteTextPage(this.EditingCookbook.CookbookItems[cookbookItemIndex]);
            }

            this.UpdateCookbookItemsAdapterDataSet();
        }

        #endregion
    }

}
