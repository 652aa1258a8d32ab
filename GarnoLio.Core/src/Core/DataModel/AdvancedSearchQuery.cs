/*
 * Holds the settings of an advanced recipe search and turns them into parsed word lists and
 * display text. The settings are four word fields, course, category and collection filters with
 * their match modes, time, rating, favourite, nutrition and meal-planner-day filters. Each word
 * setter stores the raw string through SetProperty and then rebuilds its list with ParseQuery, so
 * the lists follow the strings whether they are set by the constructors, by Duplicate or by
 * deserialization. The Has* properties decide which filters are active, and the *Description
 * properties and ShortDescription build labels from AppResources and from the static Selectable*
 * tables. Time, rating and day values must match a table entry exactly to be described. The
 * JsonProperty-named members carry the state, and the IgnoreDataMember members are recomputed from
 * them.
 */
using Localization.Core;
using Newtonsoft.Json;
using GarnoLio.Core.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace GarnoLio.Core.DataModel
{
    public class AdvancedSearchQuery : BindableBase
    {
        /// <summary>
        /// Straight double quote plus the left and right curly double quotes. ParseQuery treats any
        /// of the three as opening or closing a quoted phrase, so a curly opening quote can be
        /// closed by a straight one.
        /// </summary>
        private readonly char[] quoteChars = new char[] { '"', '\u201C', '\u201D' };
        /// <summary>
        /// Outside quotes a space or a comma ends a word. Runs of them produce no empty words
        /// because ParseQuery only adds non-empty buffers.
        /// </summary>
        private readonly char[] splitChars = new char[] { ' ', ',' };

        /// <summary>
        /// Chooses which one of the four word fields SetWordsUsingSearchWordMatch fills and
        /// WordsUsingSearchWordMatch reads.
        /// </summary>
        private SearchWordMatch searchWordMatch;

        /// <summary>
        /// The four word fields start as empty strings rather than null, which the Has*Words checks
        /// and CaseInsensitiveValueEquals depend on.
        /// </summary>
        private string allWords = string.Empty;

        private string exactWords = string.Empty;

        private string anyWords = string.Empty;

        private string noneWords = string.Empty;

        /// <summary>
        /// Each of the three multi-value filters pairs a search mode with a list of names. A mode
        /// of None makes the filter active even with an empty list (see HasCourses).
        /// </summary>
        private MultipleValueSearchMode courseSearchMode;

        private List<string> courses = new List<string>();

        private MultipleValueSearchMode categorySearchMode;

        private List<string> categories = new List<string>();

        private MultipleValueSearchMode collectionSearchMode;

        private List<string> collections = new List<string>();

        private int prepTime;

        private int cookTime;

        private int totalTime;

        private int rating;

        private bool isFavourite;

        /// <summary>
        /// Created eagerly so HasNutrition and Duplicate, which calls CopyFrom on it, have an
        /// instance to work on without a null check.
        /// </summary>
        private NutritionQuery nutritionQuery = new NutritionQuery();

        /// <summary>
        /// Both day filters are active when above zero and are described by looking the exact value
        /// up in SelectableDaysInMealPlanner.
        /// </summary>
        private int excludeRecipesInMealPlannerDays;

        private int includeRecipesInMealPlannerDays;
        
        /// <summary>
        /// The short JSON names are the stored keys. Renaming any PropertyName would leave
        /// previously serialized queries unable to fill that member.
        /// </summary>
        [JsonProperty(PropertyName = "SWM")]
        public SearchWordMatch SearchWordMatch
        {
            get { return searchWordMatch; }
            set { SetProperty(ref searchWordMatch, value); }
        }

        [JsonProperty(PropertyName = "ALW")]
        public string AllWords
        {
            get { return allWords; }
            set
            {
                SetProperty(ref allWords, value);
                // Rebuilt after SetProperty so ParseQuery reads the new value. Because this runs
                // on every assignment, AllWordsList stays in step with AllWords after the
                // constructor, Duplicate or deserialization.
                this.AllWordsList = ParseQuery(AllWords);
            }
        }

        [JsonProperty(PropertyName = "EXW")]
        public string ExactWords
        {
            get { return exactWords; }
            set
            {
                SetProperty(ref exactWords, value);
                // The exact phrase is kept as a single entry rather than split by ParseQuery: "red
                // curry paste" gives one item, and null or empty gives an empty list.
                this.ExactWordsList = string.IsNullOrEmpty(ExactWords) ? new List<string>() : new List<string> { ExactWords };
            }
        }

        [JsonProperty(PropertyName = "ANW")]
        public string AnyWords
        {
            get { return anyWords; }
            set
            {
                SetProperty(ref anyWords, value);
                // Parsed the same way as AllWords, so "beef, lamb" gives ["beef", "lamb"].
                this.AnyWordsList = ParseQuery(AnyWords);
            }
        }

        [JsonProperty(PropertyName = "NOW")]
        public string NoneWords
        {
            get { return noneWords; }
            set
            {
                SetProperty(ref noneWords, value);
                // Parsed like AllWords into NoneWordsList.
                this.NoneWordsList = ParseQuery(NoneWords);
            }
        }

        [JsonProperty(PropertyName = "COSM")]
        public MultipleValueSearchMode CourseSearchMode
        {
            get { return courseSearchMode; }
            set { SetProperty(ref courseSearchMode, value); }
        }

        /// <summary>
        /// The setter stores the given list reference itself, so later changes to the caller's list
        /// show up here. Duplicate copies the lists so the copy does not share them.
        /// </summary>
        [JsonProperty(PropertyName = "CO")]
        public List<string> Courses
        {
            get { return courses; }
            set { SetProperty(ref courses, value); }
        }

        [JsonProperty(PropertyName = "CASM")]
        public MultipleValueSearchMode CategorySearchMode
        {
            get { return categorySearchMode; }
            set { SetProperty(ref categorySearchMode, value); }
        }

        [JsonProperty(PropertyName = "CA")]
        public List<string> Categories
        {
            get { return categories; }
            set { SetProperty(ref categories, value); }
        }

        [JsonProperty(PropertyName = "CLSM")]
        public MultipleValueSearchMode CollectionSearchMode
        {
            get { return collectionSearchMode; }
            set { SetProperty(ref collectionSearchMode, value); }
        }

        [JsonProperty(PropertyName = "CL")]
        public List<string> Collections
        {
            get { return collections; }
            set { SetProperty(ref collections, value); }
        }

        [JsonProperty(PropertyName = "PT")]
        public int PrepTime
        {
            get { return prepTime; }
            set { SetProperty(ref prepTime, value); }
        }

        [JsonProperty(PropertyName = "CT")]
        public int CookTime
        {
            get { return cookTime; }
            set { SetProperty(ref cookTime, value); }
        }

        [JsonProperty(PropertyName = "TT")]
        public int TotalTime
        {
            get { return totalTime; }
            set { SetProperty(ref totalTime, value); }
        }

        [JsonProperty(PropertyName = "RA")]
        public int Rating
        {
            get { return rating; }
            set { SetProperty(ref rating, value); }
        }

        [JsonProperty(PropertyName = "IF")]
        public bool IsFavourite
        {
            get { return isFavourite; }
            set { SetProperty(ref isFavourite, value); }
        }

        [JsonProperty(PropertyName = "NQ")]
        public NutritionQuery NutritionQuery
        {
            get { return nutritionQuery; }
            set { SetProperty(ref nutritionQuery, value); }
        }

        [JsonProperty(PropertyName = "EXD")]
        public int ExcludeRecipesInMealPlannerDays
        {
            get { return excludeRecipesInMealPlannerDays; }
            set { SetProperty(ref excludeRecipesInMealPlannerDays, value); }
        }

        [JsonProperty(PropertyName = "IND")]
        public int IncludeRecipesInMealPlannerDays
        {
            get { return includeRecipesInMealPlannerDays; }
            set { SetProperty(ref includeRecipesInMealPlannerDays, value); }
        }

        /// <summary>
        /// Filled only by the AllWords setter in this class. Assigning it directly leaves AllWords
        /// unchanged.
        /// </summary>
        [IgnoreDataMember]
        public List<string> AllWordsList { get; set; } = new List<string>();

        [IgnoreDataMember]
        public List<string> ExactWordsList { get; set; } = new List<string>();

        [IgnoreDataMember]
        public List<string> AnyWordsList { get; set; } = new List<string>();

        [IgnoreDataMember]
        public List<string> NoneWordsList { get; set; } = new List<string>();

        /// <summary>
        /// Summary text for the course filter, built by MultipleValueSearchModeItem.Description
        /// from the mode and the list. Unlike CoursesFilterDescription, it does not check
        /// HasCourses first.
        /// </summary>
        [IgnoreDataMember]
        public string CoursesList
        {
            get => MultipleValueSearchModeItem.Description(CourseSearchMode, Courses);
        }

        [IgnoreDataMember]
        public string CategoriesList
        {
            get => MultipleValueSearchModeItem.Description(CategorySearchMode, Categories);
        }

        [IgnoreDataMember]
        public string CollectionsList
        {
            get => MultipleValueSearchModeItem.Description(CollectionSearchMode, Collections);
        }

        [IgnoreDataMember]
        public bool HasAllWords => !String.IsNullOrEmpty(AllWords);

        [IgnoreDataMember]
        public bool HasExactWords => !String.IsNullOrEmpty(ExactWords);

        [IgnoreDataMember]
        public bool HasAnyWords => !String.IsNullOrEmpty(AnyWords);

        [IgnoreDataMember]
        public bool HasNoneWords => !String.IsNullOrEmpty(NoneWords);

        /// <summary>
        /// True for any mode other than All.
        /// </summary>
        [IgnoreDataMember]
        public bool HasSearchWordMatch => SearchWordMatch != SearchWordMatch.All;

        [IgnoreDataMember]
        public string SearchWordMatchDescription
        {
            // Finds the table entry whose SearchWordMatch equals the current mode and returns its
            // short Description. The mode must be one of the four listed in
            // SelectableSearchWordMatches.
            get => SelectableSearchWordMatches.Where(t => t.SearchWordMatch == SearchWordMatch).FirstOrDefault().Description;
        }

        /// <summary>
        /// A mode of None counts as an active filter even with no courses listed. Any other mode is
        /// active only when at least one course is listed.
        /// </summary>
        [IgnoreDataMember]
        public bool HasCourses => CourseSearchMode == MultipleValueSearchMode.None || Courses.Any();

        [IgnoreDataMember]
        public string CoursesFilterDescription
        {
            get
            {
                // There are three outcomes. An inactive filter gives the plain Recipe_Courses
                // label, mode None gives RecipeList_No_courses, and otherwise
                // MultipleValueSearchModeItem.DescriptionForRecipeSearchFilter formats the mode
                // and names.
                return HasCourses ? (CourseSearchMode == MultipleValueSearchMode.None ? AppResources.RecipeList_No_courses : MultipleValueSearchModeItem.DescriptionForRecipeSearchFilter(CourseSearchMode, Courses)) : AppResources.Recipe_Courses;
            }
        }

        [IgnoreDataMember]
        public bool HasCategories => CategorySearchMode == MultipleValueSearchMode.None || Categories.Any();

        [IgnoreDataMember]
        public string CategoriesFilterDescription
        {
            get
            {
                // Same three-way choice as CoursesFilterDescription, applied to categories.
                return HasCategories ? (CategorySearchMode == MultipleValueSearchMode.None ? AppResources.RecipeList_No_categories : MultipleValueSearchModeItem.DescriptionForRecipeSearchFilter(CategorySearchMode, Categories)) : AppResources.Recipe_Categories;
            }
        }

        [IgnoreDataMember]
        public bool HasCollections => CollectionSearchMode == MultipleValueSearchMode.None || Collections.Any();

        [IgnoreDataMember]
        public string CollectionsFilterDescription
        {
            get
            {
                // Same three-way choice for collections. Reading the collectionSearchMode field
                // here is equivalent to reading CollectionSearchMode, whose getter returns it
                // directly.
                return HasCollections ? (collectionSearchMode == MultipleValueSearchMode.None ? AppResources.RecipeList_No_collections : MultipleValueSearchModeItem.DescriptionForRecipeSearchFilter(CollectionSearchMode, Collections)) : AppResources.Recipe_Collections;
            }
        }

        /// <summary>
        /// Zero means no prep-time filter. Positive values must be minutes listed in
        /// SelectableTimes for the descriptions to resolve.
        /// </summary>
        [IgnoreDataMember]
        public bool HasPrepTime => PrepTime > 0;

        [IgnoreDataMember]
        public string PrepTimeDescription
        {
            get
            {
                // With PrepTime 30 this gives the Recipe_Prep label, ": " and the Description of
                // SelectableTime(30). At 0 it gives just the label.
                return HasPrepTime ? AppResources.Recipe_Prep + ": " + SelectableTimes.Where(t => t.Minutes == PrepTime).FirstOrDefault().Description : AppResources.Recipe_Prep;
            }
        }

        [IgnoreDataMember]
        public bool HasCookTime => CookTime > 0;

        [IgnoreDataMember]
        public string CookTimeDescription
        {
            get
            {
                // Same pattern as PrepTimeDescription, keyed on CookTime.
                return HasCookTime ? AppResources.Recipe_Cook + ": " + SelectableTimes.Where(t => t.Minutes == CookTime).FirstOrDefault().Description : AppResources.Recipe_Cook;
            }
        }

        [IgnoreDataMember]
        public bool HasTotalTime => TotalTime > 0;

        [IgnoreDataMember]
        public string TotalTimeDescription
        {
            get
            {
                // Same pattern as PrepTimeDescription, keyed on TotalTime.
                return HasTotalTime ? AppResources.Recipe_Total + ": " + SelectableTimes.Where(t => t.Minutes == TotalTime).FirstOrDefault().Description : AppResources.Recipe_Total;
            }
        }

        [IgnoreDataMember]
        public bool HasRating => Rating > 0;

        [IgnoreDataMember]
        public string RatingDescription
        {
            get
            {
                // With a rating set, the text is the Description of the SelectableRatings entry
                // with that value, so Rating 4 uses SelectableRating(4). Otherwise it is the plain
                // Recipe_Rating label.
                return HasRating ? SelectableRatings.Where(t => t.Rating == Rating).FirstOrDefault().Description : AppResources.Recipe_Rating;
            }
        }

        [IgnoreDataMember]
        public bool HasIsFavourite => IsFavourite;

        [IgnoreDataMember]
        public string IsFavouriteDescription
        {
            // Always the same label whether or not IsFavourite is set; HasIsFavourite carries the
            // state.
            get => AppResources.Recipe_Favorites;
        }

        /// <summary>
        /// Delegates to NutritionQuery, so the nutrition filter is active exactly when
        /// NutritionQuery.HasQuery is true.
        /// </summary>
        [IgnoreDataMember]
        public bool HasNutrition => NutritionQuery.HasQuery;

        [IgnoreDataMember]
        public string NutritionFilterDescription
        {
            get
            {
                // Active filters use the NutritionQuery's own DescriptionForRecipeSearchFilter
                // text, and inactive ones show the Recipe_Nutrition label.
                return HasNutrition ? NutritionQuery.DescriptionForRecipeSearchFilter : AppResources.Recipe_Nutrition;
            }
        }

        [IgnoreDataMember]
        public bool HasExcludeRecipesInMealPlannerDays => ExcludeRecipesInMealPlannerDays > 0;

        [IgnoreDataMember]
        public string ExcludeRecipesInMealPlannerDaysDescription
        {
            get
            {
                // Prefixes App_Exclude to the SelectableDaysInMealPlanner Description for the
                // exact day count, so 14 uses SelectableDays(14). At 0 only the label is returned.
                return HasExcludeRecipesInMealPlannerDays ? AppResources.App_Exclude + ": " + SelectableDaysInMealPlanner.Where(t => t.Days == ExcludeRecipesInMealPlannerDays).FirstOrDefault().Description : AppResources.App_Exclude;
            }
        }

        [IgnoreDataMember]
        public bool HasIncludeRecipesInMealPlannerDays => IncludeRecipesInMealPlannerDays > 0;

        [IgnoreDataMember]
        public string IncludeRecipesInMealPlannerDaysDescription
        {
            get
            {
                // Mirror of the exclude description, using App_Include and
                // IncludeRecipesInMealPlannerDays.
                return HasIncludeRecipesInMealPlannerDays ? AppResources.App_Include + ": " + SelectableDaysInMealPlanner.Where(t => t.Days == IncludeRecipesInMealPlannerDays).FirstOrDefault().Description : AppResources.App_Include;
            }
        }

        /// <summary>
        /// Puts the whole input string into the one word field chosen by SearchWordMatch.
        /// </summary>
        public void SetWordsUsingSearchWordMatch(string words)
        {
            // All four fields are cleared first so text from an earlier mode does not linger, and
            // each clear also empties that field's parsed list through its setter. If
            // SearchWordMatch matches none of the four branches, every field stays empty.
            AllWords = string.Empty;
            ExactWords = string.Empty;
            AnyWords = string.Empty;
            NoneWords = string.Empty;

            if (SearchWordMatch == SearchWordMatch.All)
            {
                AllWords = words;
            }
            else if (SearchWordMatch == SearchWordMatch.Exact)
            {
                ExactWords = words;
            }
            else if (SearchWordMatch == SearchWordMatch.Any)
            {
                AnyWords = words;
            }
            else if (SearchWordMatch == SearchWordMatch.None)
            {
                NoneWords = words;
            }
        }

        [IgnoreDataMember]
        public string WordsUsingSearchWordMatch
        {
            get
            {
                // Reverse of SetWordsUsingSearchWordMatch: after SetWordsUsingSearchWordMatch(x)
                // this returns x, as long as SearchWordMatch has not changed in between.
                if (SearchWordMatch == SearchWordMatch.All)
                {
                    return AllWords;
                }
                else if (SearchWordMatch == SearchWordMatch.Exact)
                {
                    return ExactWords;
                }
                else if (SearchWordMatch == SearchWordMatch.Any)
                {
                    return AnyWords;
                }
                else if (SearchWordMatch == SearchWordMatch.None)
                {
                    return NoneWords;
                }
                // Reached only for a SearchWordMatch value outside the four handled ones.
                return string.Empty;
            }
        }

        /// <summary>
        /// True if any single filter is active. HasCourses, HasCategories and HasCollections are
        /// true for mode None alone, so such a query counts as having a query even with every other
        /// field empty.
        /// </summary>
        [IgnoreDataMember]
        public bool HasQuery => (HasAllWords || HasExactWords || HasAnyWords || HasNoneWords || HasCourses || HasCategories || HasCollections || HasPrepTime || HasCookTime || HasTotalTime || HasRating || HasIsFavourite || HasNutrition || HasExcludeRecipesInMealPlannerDays || HasIncludeRecipesInMealPlannerDays);

        /// <summary>
        /// True only when AllWords has text and every other Has* check is false, for example
        /// AllWords "pasta" with empty lists and non-None modes. Choosing mode None for any
        /// multi-value filter makes it false.
        /// </summary>
        [IgnoreDataMember]
        public bool HasAllWordsOnly => (HasAllWords && !HasExactWords && !HasAnyWords && !HasNoneWords && !HasCourses && !HasCategories && !HasCollections && !HasPrepTime && !HasCookTime && !HasTotalTime && !HasRating && !HasIsFavourite && !HasNutrition && !HasExcludeRecipesInMealPlannerDays && !HasIncludeRecipesInMealPlannerDays);

        /// <summary>
        /// Builds a comma-separated summary of every active filter in a fixed order. The order is
        /// word fields, courses, categories, collections, prep, cook and total time, rating,
        /// favourite, nutrition, then exclude and include days.
        /// </summary>
        [IgnoreDataMember]
        public string ShortDescription
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // Word fields get a prefix label only when two or more are filled. A lone AllWords
                // "pasta" shows as pasta, while AllWords "pasta" with NoneWords "nuts" shows as
                // All: "pasta", None: "nuts", with labels from AppResources.
                var hasMultipleSearchWords = (HasAllWords ? 1 : 0) + (HasExactWords ? 1 : 0) + (HasAnyWords ? 1 : 0) + (HasNoneWords ? 1 : 0) > 1;

                if (HasAllWords)
                {
                    AddValueWithSeparator(sb, FormatWords(AllWords, hasMultipleSearchWords, AppResources.App_All));
                }

                if (HasExactWords)
                {
                    AddValueWithSeparator(sb, FormatWords(ExactWords, hasMultipleSearchWords, AppResources.App_Exact));
                }

                if (HasAnyWords)
                {
                    AddValueWithSeparator(sb, FormatWords(AnyWords, hasMultipleSearchWords, AppResources.App_Any));
                }

                if (HasNoneWords)
                {
                    AddValueWithSeparator(sb, FormatWords(NoneWords, hasMultipleSearchWords, AppResources.App_None));
                }

                if (HasCourses)
                {
                    // With mode None this shows the plural label and App_None, even though Courses
                    // may be empty.
                    AddValueWithSeparator(sb, FormatMultipleValues(AppResources.Recipe_Course, AppResources.Recipe_Courses, CourseSearchMode, Courses));
                }

                if (HasCategories)
                {
                    AddValueWithSeparator(sb, FormatMultipleValues(AppResources.Recipe_Category, AppResources.Recipe_Categories, CategorySearchMode, Categories));
                }

                if (HasCollections)
                {
                    AddValueWithSeparator(sb, FormatMultipleValues(AppResources.Recipe_Collection, AppResources.Recipe_Collections, CollectionSearchMode, Collections));
                }

                if (HasPrepTime)
                {
                    // FormatTime requires PrepTime to be one of the SelectableTimes minutes, since
                    // First throws InvalidOperationException when none matches.
                    AddValueWithSeparator(sb, FormatTime(AppResources.Recipe_Prep_time, PrepTime));
                }

                if (HasCookTime)
                {
                    AddValueWithSeparator(sb, FormatTime(AppResources.Recipe_Cook_time, CookTime));
                }

                if (HasTotalTime)
                {
                    AddValueWithSeparator(sb, FormatTime(AppResources.Recipe_Total_time, TotalTime));
                }

                if (HasRating)
                {
                    // The rating is shown as its raw number rather than through SelectableRatings,
                    // giving for example Rating: 4.
                    AddValueWithSeparator(sb, FormatRating(Rating));
                }

                if (HasIsFavourite)
                {
                    AddValueWithSeparator(sb, FormatFavourite());
                }

                if (HasNutrition)
                {
                    AddValueWithSeparator(sb, FormatNutrition(NutritionQuery));
                }

                if (HasExcludeRecipesInMealPlannerDays)
                {
                    AddValueWithSeparator(sb, FormatDuration(AppResources.App_Exclude, ExcludeRecipesInMealPlannerDays));
                }

                if (HasIncludeRecipesInMealPlannerDays)
                {
                    AddValueWithSeparator(sb, FormatDuration(AppResources.App_Include, IncludeRecipesInMealPlannerDays));
                }

                // Every part was appended with a trailing ", ", and TrimSingleOccurenceFromEnd is
                // given that separator to deal with the one left after the last part. With no
                // active filters the builder is empty.
                return sb.ToString().TrimSingleOccurenceFromEnd(", ");
            }
        }

        /// <summary>
        /// Assigns through the public setters, so the word lists are parsed and SetProperty runs
        /// for each value. SearchWordMatch is not a parameter and keeps its default, and the lists
        /// and NutritionQuery passed in are stored by reference, not copied.
        /// </summary>
        public AdvancedSearchQuery(string allWords, string exactWords, string anyWords, string noneWords, MultipleValueSearchMode courseSearchMode, List<string> courses, MultipleValueSearchMode categorySearchMode, List<string> categories, MultipleValueSearchMode collectionSearchMode, List<string> collections, int prepTime, int cookTime, int totalTime, int rating, bool isFavourite, NutritionQuery nutritionQuery, int excludeRecipesInMealPlannerDays, int includeRecipesInMealPlannerDays)
        {
            this.AllWords = allWords;
            this.ExactWords = exactWords;
            this.AnyWords = anyWords;
            this.NoneWords = noneWords;
            this.CourseSearchMode = courseSearchMode;
            this.Courses = courses;
            this.CategorySearchMode = categorySearchMode;
            this.Categories = categories;
            this.CollectionSearchMode = collectionSearchMode;
            this.Collections = collections;
            this.PrepTime = prepTime;
            this.CookTime = cookTime;
            this.TotalTime = totalTime;
            this.Rating = rating;
            this.IsFavourite = isFavourite;
            this.NutritionQuery = nutritionQuery;
            this.ExcludeRecipesInMealPlannerDays = excludeRecipesInMealPlannerDays;
            this.IncludeRecipesInMealPlannerDays = includeRecipesInMealPlannerDays;
        }

        /// <summary>
        /// Leaves every field at its initializer: empty word strings and lists, a new
        /// NutritionQuery, zero times, rating and days, and default enum modes.
        /// </summary>
        public AdvancedSearchQuery()
        {
        }

        /// <summary>
        /// Makes a copy whose three name lists are new List instances and whose NutritionQuery is
        /// filled through CopyFrom rather than shared with the source. The word lists are rebuilt
        /// by the word setters during initialization.
        /// </summary>
        public static AdvancedSearchQuery Duplicate(AdvancedSearchQuery advancedSearchQueryToCopy)
        {
            var advancedSearchQuery = new AdvancedSearchQuery()
            {
                SearchWordMatch = advancedSearchQueryToCopy.SearchWordMatch,
                AllWords = advancedSearchQueryToCopy.AllWords,
                ExactWords = advancedSearchQueryToCopy.ExactWords,
                AnyWords = advancedSearchQueryToCopy.AnyWords,
                NoneWords = advancedSearchQueryToCopy.NoneWords,
                CourseSearchMode = advancedSearchQueryToCopy.CourseSearchMode,
                Courses = new List<string>(advancedSearchQueryToCopy.Courses),
                CategorySearchMode = advancedSearchQueryToCopy.CategorySearchMode,
                Categories = new List<string>(advancedSearchQueryToCopy.Categories),
                CollectionSearchMode = advancedSearchQueryToCopy.CollectionSearchMode,
                Collections = new List<string>(advancedSearchQueryToCopy.Collections),
                PrepTime = advancedSearchQueryToCopy.PrepTime,
                CookTime = advancedSearchQueryToCopy.CookTime,
                TotalTime = advancedSearchQueryToCopy.TotalTime,
                Rating = advancedSearchQueryToCopy.Rating,
                IsFavourite = advancedSearchQueryToCopy.IsFavourite,
            };
            advancedSearchQuery.NutritionQuery.CopyFrom(advancedSearchQueryToCopy.NutritionQuery);
            // The meal-planner day values are set after the initializer, but they are plain ints,
            // so their position does not change the result.
            advancedSearchQuery.ExcludeRecipesInMealPlannerDays = advancedSearchQueryToCopy.ExcludeRecipesInMealPlannerDays;
            advancedSearchQuery.IncludeRecipesInMealPlannerDays = advancedSearchQueryToCopy.IncludeRecipesInMealPlannerDays;

            return advancedSearchQuery;
        }

        /// <summary>
        /// Compares every stored setting, with word strings and list names compared by ordinal
        /// ignore-case rules. The name lists must also match in order and length, so
        /// ["Soup","Main"] equals ["soup","main"] but not ["Main","Soup"]. The derived *List
        /// properties are not compared, and this instance's word strings must be non-null because
        /// Equals is called on them.
        /// </summary>
        public bool CaseInsensitiveValueEquals(AdvancedSearchQuery asq)
        {
            return (SearchWordMatch == asq.SearchWordMatch &&
                   AllWords.Equals(asq.AllWords, StringComparison.OrdinalIgnoreCase) &&
                   ExactWords.Equals(asq.ExactWords, StringComparison.OrdinalIgnoreCase) &&
                   AnyWords.Equals(asq.AnyWords, StringComparison.OrdinalIgnoreCase) &&
                   NoneWords.Equals(asq.NoneWords, StringComparison.OrdinalIgnoreCase) &&
                   CourseSearchMode == asq.CourseSearchMode &&
                   Courses.SequenceEqual(asq.Courses, StringComparer.OrdinalIgnoreCase) &&
                   CategorySearchMode == asq.CategorySearchMode &&
                   Categories.SequenceEqual(asq.Categories, StringComparer.OrdinalIgnoreCase) &&
                   CollectionSearchMode == asq.CollectionSearchMode &&
                   Collections.SequenceEqual(asq.Collections, StringComparer.OrdinalIgnoreCase) &&
                   PrepTime == asq.PrepTime &&
                   CookTime == asq.CookTime &&
                   TotalTime == asq.TotalTime &&
                   Rating == asq.Rating &&
                   IsFavourite == asq.IsFavourite &&
                   this.NutritionQuery.ValueEquals(asq.NutritionQuery) &&
                   ExcludeRecipesInMealPlannerDays == asq.ExcludeRecipesInMealPlannerDays &&
                   IncludeRecipesInMealPlannerDays == asq.IncludeRecipesInMealPlannerDays);
        }

        /// <summary>
        /// Returns the words unchanged when no prefix is wanted. Otherwise it wraps them in
        /// straight quotes after the label, so prefix All with words chicken rice gives All:
        /// "chicken rice".
        /// </summary>
        private string FormatWords(string words, bool includePrefix, string prefix)
        {
            if (includePrefix)
            {
                return $"{prefix}: \"{words}\"";
            }
            else
            {
                return $"{words}";
            }
        }

        /// <summary>
        /// Mode All with ["Vegan", "Quick"] gives Categories: All: Vegan, Quick, and one value
        /// gives Category: Vegan with no mode prefix. Any remaining mode other than All uses the
        /// App_Any prefix.
        /// </summary>
        private string FormatMultipleValues(string singleLabel, string multipleLabel, MultipleValueSearchMode searchMode, List<string> values)
        {
            // None is handled first because it ignores the values list entirely.
            if (searchMode == MultipleValueSearchMode.None)
            {
                return $"{multipleLabel}: {AppResources.App_None}";
            }

            if (values.Count == 1)
            {
                return $"{singleLabel}: {values.First()}";
            }

            var prefix = searchMode == MultipleValueSearchMode.All ? AppResources.App_All : AppResources.App_Any;

            return $"{multipleLabel}: {prefix}: {string.Join(", ", values)}";
        }

        /// <summary>
        /// Looks up the exact minute value; First throws if the time is not one of SelectableTimes.
        /// </summary>
        private string FormatTime(string label, int time)
        {
            return $"{label}: {SelectableTimes.Where(t => t.Minutes == time).First().Description}";
        }

        /// <summary>
        /// Appends the value followed by ", ". ShortDescription deals with the last separator
        /// afterwards.
        /// </summary>
        public void AddValueWithSeparator(StringBuilder sb, string value)
        {
            sb.Append($"{value}, ");
        }

        private string FormatRating(int rating)
        {
            return $"{AppResources.Recipe_Rating}: {rating}";
        }

        /// <summary>
        /// Uses RecipeList_Favorites_only, a different resource from the Recipe_Favorites used by
        /// IsFavouriteDescription.
        /// </summary>
        private string FormatFavourite()
        {
            return $"{AppResources.RecipeList_Favorites_only}";
        }

        /// <summary>
        /// Embeds NutritionQuery.ShortDescription after the Recipe_Nutrition label.
        /// </summary>
        private string FormatNutrition(NutritionQuery nutritionQuery)
        {
            return $"{AppResources.Recipe_Nutrition}: {nutritionQuery.ShortDescription}";
        }

        /// <summary>
        /// Looks up the exact day count; First throws if the value is not one of
        /// SelectableDaysInMealPlanner.
        /// </summary>
        private string FormatDuration(string label, int days)
        {
            return $"{label}: {SelectableDaysInMealPlanner.Where(t => t.Days == days).First().Description}";
        }

        /// <summary>
        /// Splits text into search terms while keeping quoted phrases together: chicken "sweet
        /// potato", rice gives [chicken, sweet potato, rice]. Null or empty input gives an empty
        /// list, and no empty terms are ever returned.
        /// </summary>
        public List<string> ParseQuery(string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                return new List<string>();
            }

            var words = new List<string>();

            var inQuote = false;
            var word = new StringBuilder();

            for (int index = 0; index < query.Count(); index++)
            {
                char c = query[index];

                // A quote opens a phrase only when it is not the last character and another quote
                // character follows later. Otherwise it falls through to the last branch and is
                // dropped, so say "hi gives [say, hi]. Opening a quote does not flush the current
                // word, so ab"cd" gives [abcd].
                if (quoteChars.Contains(c) && !inQuote && index < query.Count() - 1 && query.IndexOfAny(quoteChars, index + 1) >= 0)
                {
                    inQuote = true;
                }
                else if ((splitChars.Contains(c) && !inQuote) || (quoteChars.Contains(c) && inQuote))
                {
                    // Only non-empty buffers are added, so consecutive separators, a comma
                    // followed by a space, or an empty pair of quotes produce nothing.
                    if (word.Length > 0)
                    {
                        words.Add(word.ToString());
                        word.Clear();
                    }

                    // Any of the three quote characters closes the phrase, not only the one that
                    // opened it.
                    if (quoteChars.Contains(c) && inQuote)
                    {
                        inQuote = false;
                    }
                }
                else if (!quoteChars.Contains(c))
                {
                    word.Append(c);
                }
            }

            // Flushes the last word. The loop cannot end inside a phrase, because a quote only
            // opens when a later quote exists and any quote closes it.
            if (word.Length > 0)
            {
                words.Add(word.ToString());
            }

            return words;
        }

        /// <summary>
        /// Maps each SearchWordMatch value to a short Description, read by
        /// SearchWordMatchDescription, and a longer SelectableDescription. The None entry uses the
        /// same text for both.
        /// </summary>
        public static List<SelectableSearchWordMatch> SelectableSearchWordMatches = new List<SelectableSearchWordMatch>
        {
            new SelectableSearchWordMatch
            {
                SearchWordMatch = SearchWordMatch.All,
                Description = AppResources.RecipeList_All_words,
                SelectableDescription = AppResources.RecipeList_All_of_these_words,
            },
            new SelectableSearchWordMatch
            {
                SearchWordMatch = SearchWordMatch.Exact,
                Description = AppResources.RecipeList_Exact_phrase,
                SelectableDescription = AppResources.RecipeList_This_exact_phrase,
            },
            new SelectableSearchWordMatch
            {
                SearchWordMatch = SearchWordMatch.Any,
                Description = AppResources.RecipeList_Any_words,
                SelectableDescription = AppResources.RecipeList_Any_of_these_words,
            },
            new SelectableSearchWordMatch
            {
                SearchWordMatch = SearchWordMatch.None,
                Description = AppResources.RecipeList_None_of_these_words,
                SelectableDescription = AppResources.RecipeList_None_of_these_words,
            },
        };

        /// <summary>
        /// Allowed minute values for the three time filters. 0 is listed too, though the Has*Time
        /// checks treat 0 as no filter.
        /// </summary>
        public static List<SelectableTime> SelectableTimes = new List<SelectableTime>
        {
            new SelectableTime(0),
            new SelectableTime(5),
            new SelectableTime(15),
            new SelectableTime(30),
            new SelectableTime(60),
            new SelectableTime(120),
            new SelectableTime(240),
        };

        /// <summary>
        /// Allowed ratings, with 0 first and then 5 down to 1. RatingDescription looks entries up
        /// by value, so this order does not affect lookups.
        /// </summary>
        public static List<SelectableRating> SelectableRatings = new List<SelectableRating>
        {
            new SelectableRating(0),
            new SelectableRating(5),
            new SelectableRating(4),
            new SelectableRating(3),
            new SelectableRating(2),
            new SelectableRating(1),
        };

        /// <summary>
        /// Allowed day counts for both meal-planner filters, ending with int.MaxValue. Each lookup
        /// compares Days for exact equality.
        /// </summary>
        public static List<SelectableDays> SelectableDaysInMealPlanner = new List<SelectableDays>
        {
            new SelectableDays(0),
            new SelectableDays(7),
            new SelectableDays(14),
            new SelectableDays(28),
            new SelectableDays(60),
            new SelectableDays(90),
            new SelectableDays(183),
            new SelectableDays(365),
            new SelectableDays(int.MaxValue),
        };
    }
}
