/*
 * Describes one screen for adding or removing course, category or collection names, driven by a
 * single mode. The mode picks the page title, the item label and the button text. Factory methods
 * set the mode and fill Items, either from a shared master list for adding or from names already
 * used on given recipes for removing.
 */
using GarnoLio.Core.Common;
using Localization.Core;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    public class RecipeListEdit : BindableBase
    {
        /// <summary>
        /// Set once by the private constructor. The three label properties below are recomputed
        /// from it on every read.
        /// </summary>
        public RecipeListEditMode RecipeListEditMode { get; set; }

        /// <summary>
        /// Returns one localized title per mode, and an empty string for any mode value not listed.
        /// </summary>
        public string PageTitleText
        {
            get
            {
                switch (this.RecipeListEditMode)
                {
                    case RecipeListEditMode.AddCourse: return AppResources.RecipeList_Add_course;
                    case RecipeListEditMode.RemoveCourse: return AppResources.RecipeList_Remove_course;
                    case RecipeListEditMode.AddCategory: return AppResources.RecipeList_Add_category;
                    case RecipeListEditMode.RemoveCategory: return AppResources.RecipeList_Remove_category;
                    case RecipeListEditMode.AddCollection: return AppResources.RecipeList_Add_collection;
                    case RecipeListEditMode.RemoveCollection: return AppResources.RecipeList_Remove_collection;
                    default: return string.Empty;
                }
            }
        }

        /// <summary>
        /// For Add modes this is the master name list; for Remove modes it holds names taken from
        /// recipes or a list passed in by the caller.
        /// </summary>
        public List<string> Items { get; set; }

        /// <summary>
        /// Add and Remove of the same kind share one label, so only the kind of list changes it.
        /// </summary>
        public string ItemLabel
        {
            get
            {
                switch (this.RecipeListEditMode)
                {
                    case RecipeListEditMode.AddCourse: return AppResources.Recipe_Course;
                    case RecipeListEditMode.RemoveCourse: return AppResources.Recipe_Course;
                    case RecipeListEditMode.AddCategory: return AppResources.Recipe_Category;
                    case RecipeListEditMode.RemoveCategory: return AppResources.Recipe_Category;
                    case RecipeListEditMode.AddCollection: return AppResources.Recipe_Collection;
                    case RecipeListEditMode.RemoveCollection: return AppResources.Recipe_Collection;
                    default: return string.Empty;
                }
            }
        }

        /// <summary>
        /// Depends only on whether the mode adds or removes, whatever the kind of list.
        /// </summary>
        public string UpdateButtonLabel
        {
            get
            {
                switch (this.RecipeListEditMode)
                {
                    case RecipeListEditMode.AddCourse: return AppResources.App_Add;
                    case RecipeListEditMode.RemoveCourse: return AppResources.App_Remove;
                    case RecipeListEditMode.AddCategory: return AppResources.App_Add;
                    case RecipeListEditMode.RemoveCategory: return AppResources.App_Remove;
                    case RecipeListEditMode.AddCollection: return AppResources.App_Add;
                    case RecipeListEditMode.RemoveCollection: return AppResources.App_Remove;
                    default: return string.Empty;
                }
            }
        }

        /// <summary>
        /// Private, so instances can only come from the factory methods, which always pair a mode
        /// with its Items.
        /// </summary>
        private RecipeListEdit(RecipeListEditMode recipeListEditMode)
        {
            RecipeListEditMode = recipeListEditMode;
        }

        public static RecipeListEdit CreateForAddCourse()
        {
            // Items is given the list object returned by the course collection's Names property.
            return new RecipeListEdit(RecipeListEditMode.AddCourse) { Items = CourseCollection.Instance.Names };
        }

        public static RecipeListEdit CreateForRemoveCourse(IEnumerable<Recipe> recipes)
        {
            // Collects every course on the given recipes, keeps one of each and sorts them. For
            // example, recipes with courses {Main, Starter} and {Main} give [Main, Starter].
            // Distinct compares case-sensitively, so "Main" and "main" would both stay.
            return new RecipeListEdit(RecipeListEditMode.RemoveCourse)
            {
                Items = recipes.SelectMany(r => r.Courses)
                               .Distinct()
                               .OrderBy(c => c)
                               .ToList()
            };
        }

        /// <summary>
        /// Uses the caller's list as is, with no de-duplication or sorting.
        /// </summary>
        public static RecipeListEdit CreateForRemoveCourse(List<string> items)
        {
            return new RecipeListEdit(RecipeListEditMode.RemoveCourse) { Items = items };
        }

        public static RecipeListEdit CreateForAddCategory()
        {
            return new RecipeListEdit(RecipeListEditMode.AddCategory) { Items = CategoryCollection.Instance.Names };
        }

        /// <summary>
        /// Works like the course version above, but over each recipe's Categories.
        /// </summary>
        public static RecipeListEdit CreateForRemoveCategory(IEnumerable<Recipe> recipes)
        {
            return new RecipeListEdit(RecipeListEditMode.RemoveCategory)
            {
                Items = recipes.SelectMany(r => r.Categories)
                               .Distinct()
                               .OrderBy(c => c)
                               .ToList()
            };
        }

        /// <summary>
        /// Takes the caller's list unchanged.
        /// </summary>
        public static RecipeListEdit CreateForRemoveCategory(List<string> items)
        {
            return new RecipeListEdit(RecipeListEditMode.RemoveCategory) { Items = items };
        }

        public static RecipeListEdit CreateForAddCollection()
        {
            return new RecipeListEdit(RecipeListEditMode.AddCollection) { Items = CollectionCollection.Instance.Names };
        }

        /// <summary>
        /// Works like the course version above, but over each recipe's Collections.
        /// </summary>
        public static RecipeListEdit CreateForRemoveCollection(IEnumerable<Recipe> recipes)
        {
            return new RecipeListEdit(RecipeListEditMode.RemoveCollection)
            {
                Items = recipes.SelectMany(r => r.Collections)
                               .Distinct()
                               .OrderBy(c => c)
                               .ToList()
            };
        }

        /// <summary>
        /// Takes the caller's list unchanged.
        /// </summary>
        public static RecipeListEdit CreateForRemoveCollection(List<string> items)
        {
            return new RecipeListEdit(RecipeListEditMode.RemoveCollection) { Items = items };
        }
    }
}
