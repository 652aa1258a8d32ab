/*
 * Builds the settings screen for highlighting ingredient quantities and editing courses,
 * categories and collections. OnCreate binds a switch to AppSettings and gives three list views
 * adapters, each fed from a shared singleton collection, with a row tap opening that item's edit
 * dialog. While the page is started it listens to the update events of all three collections. Any
 * update refreshes every adapter on the UI thread.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Localization.Core;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Pages.Adapters;
using GarnoLio.Pages.Views;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace GarnoLio.Pages
{
    /// <summary>
    /// Recipe settings: whether ingredient quantities are highlighted, and the lists of courses,
    /// categories and collections, each row opening its edit dialog.
    /// </summary>
    [Activity]
    public class RecipeSettingsPage : BasePage
    {
        /// <summary>
        /// Kept in fields so OnCollectionUpdated can hand each adapter its collection again.
        /// </summary>
        ListEditorListAdapter<Course> coursesAdapter;
        ListEditorListAdapter<Category> categoriesAdapter;
        ListEditorListAdapter<Collection> collectionsAdapter;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.RecipeSettingsLayout);

            SetSupportActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = AppResources.Settings_Courses_Categories_and_Collections;

            var swHighlightQuantities = FindViewById<Switch>(Resource.Id.swHighlightQuantities);
            swHighlightQuantities.Text = AppResources.Settings_Highlight_recipe_ingredient_quantities;
            // Checked is set before the CheckedChange handler is added, so loading the stored
            // value does not write it back; from then on each toggle saves at once.
            swHighlightQuantities.Checked = AppSettings.HighlightRecipeIngredientQuantities;
            swHighlightQuantities.CheckedChange += (s, e) => AppSettings.HighlightRecipeIngredientQuantities = e.IsChecked;

            FindViewById<TextView>(Resource.Id.txvCourses).Text = AppResources.Settings_Courses_and_Categories_Edit_courses;
            FindViewById<TextView>(Resource.Id.txvCategories).Text = AppResources.Settings_Courses_and_Categories_Edit_categories;
            FindViewById<TextView>(Resource.Id.txvCollections).Text = AppResources.Settings_Courses_and_Categories_Edit_collections;

            // Each adapter reads one shared collection instance, and tapping a row passes that
            // item to the matching edit dialog shown over this page.
            this.coursesAdapter = new ListEditorListAdapter<Course>(this, CourseCollection.Instance, course => CourseEditDialog.Show(this, course));
            this.categoriesAdapter = new ListEditorListAdapter<Category>(this, CategoryCollection.Instance, category => CategoryEditDialog.Show(this, category));
            this.collectionsAdapter = new ListEditorListAdapter<Collection>(this, CollectionCollection.Instance, collection => CollectionEditDialog.Show(this, collection));
            FindViewById<ListView>(Resource.Id.lvwCourses).Adapter = this.coursesAdapter;
            FindViewById<ListView>(Resource.Id.lvwCategories).Adapter = this.categoriesAdapter;
            FindViewById<ListView>(Resource.Id.lvwCollections).Adapter = this.collectionsAdapter;
        }

        /// <summary>
        /// The lists follow their collections while the page is started, so an edit made in a
        /// dialog shows at once.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            CourseCollection.Instance.CollectionUpdatedEvent += this.OnCollectionUpdated;
            CategoryCollection.Instance.CollectionUpdatedEvent += this.OnCollectionUpdated;
            CollectionCollection.Instance.CollectionUpdatedEvent += this.OnCollectionUpdated;
        }

        protected override void OnStop()
        {
            // Removing the handlers added in OnStart keeps the shared collections from calling a
            // stopped page, and stops the next OnStart from adding a second copy of each.
            base.OnStop();
            CourseCollection.Instance.CollectionUpdatedEvent -= this.OnCollectionUpdated;
            CategoryCollection.Instance.CollectionUpdatedEvent -= this.OnCollectionUpdated;
            CollectionCollection.Instance.CollectionUpdatedEvent -= this.OnCollectionUpdated;
        }

        /// <summary>
        /// The handler cannot tell which collection changed, so one event refreshes all three
        /// lists; the work runs through the UI dispatcher so the list views are touched on the UI
        /// thread.
        /// </summary>
        async void OnCollectionUpdated()
        {
            await ServiceLocator.UIDispatcher.InvokeOnUI(() =>
            {
                this.coursesAdapter.UpdateDataSet(CourseCollection.Instance);
                this.categoriesAdapter.UpdateDataSet(CategoryCollection.Instance);
                this.collectionsAdapter.UpdateDataSet(CollectionCollection.Instance);
            });
        }
    }
}
