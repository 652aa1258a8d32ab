/*
 * Shows a grid of recipe groups for one course or one category of a collection, and sends a tap on
 * a group to the recipe list filtered by both course and category. The static navigation helpers
 * query the recipe collection first. When exactly one group exists, they skip this page. Otherwise
 * they serialize the parameters into the "Params" intent extra. OnCreate restores those parameters
 * into the properties through LoadState, and every OnResume rebuilds the group list from them. The
 * mode decides which query runs and which half of the course/category pair a tapped group fills.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using GarnoLio.Common;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Common;


namespace GarnoLio.Pages
{
    [Activity]
    public class CoursePage : BasePage
    {
        /// <summary>
        /// In Course mode, CourseOrCategory holds a course and the grid lists categories within it.
        /// In Category mode, it holds a category and the grid lists courses.
        /// </summary>
        private CoursePageMode coursePageMode;
        public CoursePageMode CoursePageMode
        {
            get { return this.coursePageMode; }
            set { this.SetProperty(ref this.coursePageMode, value, "CoursePageMode"); }
        }

        private CollectionType collectionType;
        public CollectionType CollectionType
        {
            get { return this.collectionType; }
            set { this.SetProperty(ref this.collectionType, value, "CollectionType"); }
        }
        
        private string collection;
        public string Collection
        {
            get { return this.collection; }
            set { this.SetProperty(ref this.collection, value, "Collection"); }
        }
        
        private RecipeGroupType recipeGroupType;
        public RecipeGroupType RecipeGroupType
        {
            get { return this.recipeGroupType; }
            set { this.SetProperty(ref this.recipeGroupType, value, "RecipeGroupType"); }
        }
        
        /// <summary>
        /// Holds either a course or a category name, depending on CoursePageMode. It is also shown
        /// as the action bar title.
        /// </summary>
        private string courseOrCategory;
        public string CourseOrCategory
        {
            get { return this.courseOrCategory; }
            set { this.SetProperty(ref this.courseOrCategory, value, "CourseOrCategory"); }
        }
        
        private bool isFavourite;
        public bool IsFavourite
        {
            get { return this.isFavourite; }
            set { this.SetProperty(ref this.isFavourite, value, "IsFavourite"); }
        }
        
        /// <summary>
        /// Rebuilt on every resume by PopulateRecipeGroups. Grid positions index straight into this
        /// list because the adapter is built from it.
        /// </summary>
        private List<RecipeGroup> recipeGroups;
        public List<RecipeGroup> RecipeGroups
        {
            get { return this.recipeGroups; }
            set { this.SetProperty(ref this.recipeGroups, value, "RecipeGroups"); }
        }
        
        /// <summary>
        /// Looks up the categories inside the course. With exactly one, it opens the recipe list
        /// directly, passing the course as the first pair and that single category as the second.
        /// With zero or several groups, Count is not 1, so this page opens, possibly with an empty
        /// grid.
        /// </summary>
        public static void NavigateToCourse(AppCompatActivity activity, CollectionType collectionType, string collection, RecipeGroupType recipeGroupType, 
            bool isFavourite, string course)
        {
            var recipeGroups = RecipeCollection.Instance.GetCategoryRecipeGroups(collectionType, collection, recipeGroupType, course, isFavourite);
            if (recipeGroups.Count == 1)
            {
                RecipeListPage.NavigateToCourseAndCategory(activity, collectionType, collection, isFavourite, recipeGroupType, course, recipeGroups[0].RecipeGroupType, recipeGroups[0].Title);
            }
            else
            {
                var coursePageNavigationParameters = new CoursePageNavigationParameters(){
                    CoursePageMode = CoursePageMode.Course,
                    CollectionType = collectionType,
                    Collection = collection,
                    RecipeGroupType = recipeGroupType,
                    CourseOrCategory = course,
                    IsFavourite = isFavourite
                };
                NavigationHelper.NavigateWithNoTransition(activity, typeof(CoursePage), ParameterSerializer.Serialize(coursePageNavigationParameters));
            }
        }
        
        /// <summary>
        /// Mirror of NavigateToCourse with the roles reversed. The single group found is a course,
        /// so it goes into the first pair and the given category into the second.
        /// </summary>
        public static void NavigateToCategory(AppCompatActivity activity, CollectionType collectionType, string collection, RecipeGroupType recipeGroupType, 
            bool isFavourite, string category)
        {
            var recipeGroups = RecipeCollection.Instance.GetCourseRecipeGroups(collectionType, collection, recipeGroupType, category, isFavourite);
            if (recipeGroups.Count == 1)
            {
                RecipeListPage.NavigateToCourseAndCategory(activity, collectionType, collection, isFavourite, recipeGroups[0].RecipeGroupType, recipeGroups[0].Title, recipeGroupType, category);
            }
            else
            {
                var coursePageNavigationParameters = new CoursePageNavigationParameters(){
                    CoursePageMode = CoursePageMode.Category,
                    CollectionType = collectionType,
                    Collection = collection,
                    RecipeGroupType = recipeGroupType,
                    CourseOrCategory = category,
                    IsFavourite = isFavourite
                };
                NavigationHelper.NavigateWithNoTransition(activity, typeof(CoursePage), ParameterSerializer.Serialize(coursePageNavigationParameters));
            }
        }
        
        #region Overwriting methods
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            
            // The layout must be set before the toolbar and grid view can be found.
            SetContentView(Resource.Layout.CoursePage);
            
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            
            SetupBottomNavigationView();
            
            // Must run before the title is set below and before OnResume, because both the title
            // and the group query read the restored properties.
            LoadState(Intent.GetStringExtra("Params"));
            SupportActionBar.Title = this.CourseOrCategory;

            var gridView = FindViewById<GridView>(Resource.Id.gridView);
            // The click handler is attached once here, but the adapter is only assigned in
            // OnResume, so the grid has no items until the first resume.
            gridView.ItemClick += RecipeGroup_Click;
        }

        protected override void OnResume(){
            base.OnResume();
            // Re-querying on each resume lets the grid reflect changes made on pages opened from
            // here.
            LoadRecipes();
            PopulateBottomNavigationViewMenuItems();
        }

        public override void OnBackPressed(){
            base.OnBackPressed();
            // Called after the base back handling, so leaving this page also skips the animation,
            // matching the no-transition navigation used to open it.
            NavigationHelper.DisableTransitionAnimation(this);
        }

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            //Inflate the Menu
            this.MenuInflater.Inflate(Resource.Menu.CategoryMenu, menu);

            //Localization
            menu.FindItem(Resource.Id.item_add).SetTitle(Localization.Core.AppResources.App_New_recipe);
            // Only the search item is handled in OnOptionsItemSelected. Every other item,
            // including the add item, falls through to the base class.
            menu.FindItem(Resource.Id.menuItem_search).SetTitle(Localization.Core.AppResources.App_Search);
           
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuItem_search:
                    RecipeListPage.Search(this);
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }
        #endregion

        #region Load Page methods
        private void LoadRecipes(){
            this.PopulateRecipeGroups();
            var gridView = FindViewById<GridView>(Resource.Id.gridView);
            // On the first resume an adapter is created. Later resumes hand the new list to the
            // existing adapter instead of replacing it.
            if (gridView.Adapter == null)
            {
                gridView.Adapter = new Adapters.RecipeGroupAdapter(this, RecipeGroups);
            }
            else
            {
                ((Adapters.RecipeGroupAdapter)gridView.Adapter).UpdateDataSet(RecipeGroups);
            }
        }
        #endregion

        #region Events
        private void RecipeGroup_Click(object sender, AdapterView.ItemClickEventArgs e){
            // e.Position is used as an index into RecipeGroups, which holds because the adapter
            // was given this same list.
            var recipeGroupType = RecipeGroups[e.Position].RecipeGroupType;
            var title = RecipeGroups[e.Position].Title;
            
            // Course mode puts this page's course in the first pair and the tapped category in the
            // second. Category mode swaps them, so the call order matches the single-group
            // shortcuts in the static helpers.
            if (this.CoursePageMode == CoursePageMode.Course)
            {
                RecipeListPage.NavigateToCourseAndCategory(this, CollectionType, this.Collection, IsFavourite, RecipeGroupType, this.CourseOrCategory, recipeGroupType, title);
            }
            else
            {
                RecipeListPage.NavigateToCourseAndCategory(this, CollectionType, this.Collection, IsFavourite, recipeGroupType, title, RecipeGroupType, this.CourseOrCategory);
            }
        }

        #endregion

        #region Load state
        protected void LoadState(string navigationParameter)
        {
            // Only the six navigation fields are serialized. RecipeGroups is not restored here and
            // is rebuilt in OnResume.
            var coursePageNavigationParameters = ParameterSerializer.Deserialize<CoursePageNavigationParameters>(navigationParameter);
            
            this.CoursePageMode = coursePageNavigationParameters.CoursePageMode;
            this.CollectionType = coursePageNavigationParameters.CollectionType;
            this.Collection = coursePageNavigationParameters.Collection;
            this.RecipeGroupType = coursePageNavigationParameters.RecipeGroupType;
            this.CourseOrCategory = coursePageNavigationParameters.CourseOrCategory;
            this.IsFavourite = coursePageNavigationParameters.IsFavourite;
        }
        #endregion

        #region Utility methods
        private void PopulateRecipeGroups()
        {
            // Uses the same query choice as the matching static helper, so the page shows the same
            // group list that decided it needed to open.
            if (this.CoursePageMode == CoursePageMode.Course)
            {
                this.RecipeGroups = RecipeCollection.Instance.GetCategoryRecipeGroups(this.CollectionType, 
                                                  this.Collection, 
                                                  this.RecipeGroupType,
                                                  this.CourseOrCategory,
                                                  this.IsFavourite);
            }
            else
            {
                this.RecipeGroups = RecipeCollection.Instance.GetCourseRecipeGroups(this.CollectionType, 
                                                  this.Collection, 
                                                  this.RecipeGroupType,
                                                  this.CourseOrCategory,
                                                  this.IsFavourite);
            }
        }
        #endregion
    }
}
