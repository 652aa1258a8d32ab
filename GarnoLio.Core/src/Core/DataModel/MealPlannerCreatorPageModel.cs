/*
 * Builds a meal plan of one meal per day from a recipe search, picking recipes so that the query's
 * course, category, collection and word values are spread as evenly as possible. CreateMealPlan
 * stores the query settings, walks the dates from the start date and asks CreateNextMeal for each
 * day. CreateNextMeal pulls from a cached recipe list that GetNextRecipe refills through
 * GetRecipes whenever it runs out. RecipeIndex, RandomSeed, the cached list and the random
 * generator are shared by these calls, so their order matters. The remaining methods swap all
 * meals, move or replace single meals, and save the finished plan to the meal planner.
 */
using GarnoLio.Core.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Page model for the meal plan creator, holding the query, the generated days and the recipe
    /// walk state.
    /// </summary>
    public class MealPlannerCreatorPageModel : BindableBase
    {
        private MealPlanCreatorSearchQuery mealPlanCreatorSearchQuery;
        public MealPlanCreatorSearchQuery MealPlanCreatorSearchQuery
        {
            get { return mealPlanCreatorSearchQuery; }
            set
            {
                SetProperty(ref mealPlanCreatorSearchQuery, value);
            }
        }

        /// <summary>
        /// One group per planned day, each holding exactly one meal; later methods rely on that by
        /// using Meals[0] or Meals.First().
        /// </summary>
        private ObservableCollection<MealDayGroup> mealDayGroups;
        public ObservableCollection<MealDayGroup> MealDayGroups
        {
            get { return mealDayGroups; }
            set
            {
                SetProperty(ref mealDayGroups, value);
            }
        }

        /// <summary>
        /// Position of the next recipe to hand out in the cached list; GetNextRecipe advances it
        /// and resets it to 0 when a new list is built.
        /// </summary>
        private int recipeIndex;
        public int RecipeIndex
        {
            get { return recipeIndex; }
            set
            {
                SetProperty(ref recipeIndex, value);
            }
        }

        /// <summary>
        /// Seed for the random generator; zero means no seed has been chosen yet, while a nonzero
        /// seed with an empty cache is reused so the same ordered list can be rebuilt.
        /// </summary>
        private int randomSeed;
        public int RandomSeed
        {
            get { return randomSeed; }
            set
            {
                SetProperty(ref randomSeed, value);
            }
        }

        public void CreateMealPlan()
        {
            // The day count, weekend flag and meal type name are written to AppSettings before the
            // plan is built.
            AppSettings.MealPlanCreatorNumberOfDays = MealPlanCreatorSearchQuery.NumberOfDays;
            AppSettings.MealPlanCreatorExcludeWeekends = MealPlanCreatorSearchQuery.ExcludeWeekends;
            AppSettings.MealPlanCreatorMealTypeName = MealPlanCreatorSearchQuery.MealType.Name;

            var mealDayGroups = new ObservableCollection<MealDayGroup>();
            var date = MealPlanCreatorSearchQuery.StartDate;
            int i = 0;
            // Counts added days, not dates walked, so skipped weekend days do not reduce the
            // number of meals.
            while (mealDayGroups.Count < MealPlanCreatorSearchQuery.NumberOfDays)
            {
                if (MealPlanCreatorSearchQuery.ExcludeWeekends)
                {
                    // Saturday jumps 2 days and Sunday jumps 1, both landing on Monday; for
                    // example, 3 days from a Friday with weekends excluded gives Friday, Monday
                    // and Tuesday.
                    if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                        date = date.AddDays(date.DayOfWeek == DayOfWeek.Saturday ? 2 : 1);
                }
                var meal = CreateNextMeal(date);
                // A null meal means the search found no recipes, so the whole plan becomes empty
                // rather than partly filled.
                if (meal == null)
                {
                    // Empty list
                    MealDayGroups = new ObservableCollection<MealDayGroup>();
                    return;
                }
                mealDayGroups.Add(new MealDayGroup
                {
                    Date = meal.MealDate.Date,
                    FormattedDate = Formatting.FormatWeeklyMealDateWithoutToday(meal.MealDate.Date),
                    Meals = new ObservableCollection<SelectableObject<Meal>>
                    {
                            new SelectableObject<Meal>
                            {
                                Value = meal
                            }
                    }
                });
                date = date.AddDays(1);
                i++;
            }
            this.MealDayGroups = mealDayGroups;
        }

        public void ChangeAllMeals()
        {
            foreach (var mealDayGroup in MealDayGroups)
            {
                // Continues the walk from the current RecipeIndex, so the new meals follow on from
                // those already shown, and the list is rebuilt and reshuffled once it is used up.
                mealDayGroup.Meals[0].Value = CreateNextMeal(mealDayGroup.Date);
            }
        }

        /// <summary>
        /// Returns null when no recipe matches the query; otherwise the meal takes its name, time
        /// and colour from the query's meal type, with a scale of "1".
        /// </summary>
        public Meal CreateNextMeal(DateTime mealDate)
        {
            var recipe = GetNextRecipe();
            if (recipe == null)
                return null;
            return new Meal
            {
                MealDate = mealDate,
                MealTypeName = MealPlanCreatorSearchQuery.MealType.Name,
                Title = recipe.Title,
                MealTime = MealPlanCreatorSearchQuery.MealType.MealTime,
                Colour = MealPlanCreatorSearchQuery.MealType.Colour,
                Scale = "1"
            };
        }

        /// <summary>
        /// One combination of course, category, collection and word values together with the search
        /// results matching all of them; a null value means that dimension does not narrow the
        /// group.
        /// </summary>
        private class MealGroup
        {
            public string course;
            public string category;
            public string collection;
            public string word;

            public List<Recipe> recipes;

            public MealGroup(string course, string category, string collection, string word)
            {
                this.course = course;
                this.category = category;
                this.collection = collection;
                this.word = word;
                this.recipes = new List<Recipe>();
            }
            public override string ToString()
            {
                return $"{course},{category},{collection},{word} : {recipes.Count}";
            }
        }
        /// <summary>
        /// Counts how often one dimension value, which may be null, has been picked during the
        /// balancing in GetRecipes.
        /// </summary>
        private class UsedItem
        {
            public string value;
            public int usedCount;

            public UsedItem(string value)
            {
                this.value = value;
                usedCount = 0;
            }
        }

        /// <summary>
        /// Cached recipe order produced by GetRecipes, handed out one at a time starting at
        /// RecipeIndex.
        /// </summary>
        List<Recipe> recipes = new List<Recipe>();
        private Recipe GetNextRecipe()
        {
            if (RecipeIndex >= recipes.Count)
            {
                // A fresh seed is drawn when none exists or when a used-up list is being replaced,
                // so each refill gets a new shuffle; with an empty cache and a stored seed, the
                // seed and index are kept and the earlier order is rebuilt as long as the search
                // returns the same recipes.
                if ((RandomSeed == 0) || recipes.Count > 0)
                {
                    RandomSeed = Guid.NewGuid().GetHashCode();
                    RecipeIndex = 0;
                }

                // Must be created before GetRecipes, because both the search shuffle and the group
                // shuffle draw from this generator.
                random = new Random(RandomSeed);
                recipes = GetRecipes();
                if (recipes.Count == 0)
                    return null; // Nothing found
            }
            // A restored index can point past a shorter rebuilt list, in which case the walk
            // restarts at the first recipe.
            if (RecipeIndex >= recipes.Count)
                RecipeIndex = 0;
            var recipe = recipes[RecipeIndex];
            RecipeIndex++;
            return recipe;
        }

        private List<Recipe> GetRecipes()
        {
            var foundRecipes = GetRecipesForQuery();
            // A dimension is split into its values only in Any mode with at least one value;
            // otherwise it contributes a single null so it places no limit on the groups.
            var courses = (MealPlanCreatorSearchQuery.CourseSearchMode != MultipleValueSearchMode.Any) || !MealPlanCreatorSearchQuery.Courses.Any()
                ? new List<string> { null }
                : MealPlanCreatorSearchQuery.Courses;
            var categories = (MealPlanCreatorSearchQuery.CategorySearchMode != MultipleValueSearchMode.Any) || !MealPlanCreatorSearchQuery.Categories.Any()
                ? new List<string> { null }
                : MealPlanCreatorSearchQuery.Categories;
            var collections = (MealPlanCreatorSearchQuery.CollectionSearchMode != MultipleValueSearchMode.Any) || !MealPlanCreatorSearchQuery.Collections.Any()
                ? new List<string> { null }
                : MealPlanCreatorSearchQuery.Collections;
            var words = !MealPlanCreatorSearchQuery.AnyWordsList.Any() ? new List<string> { null } : MealPlanCreatorSearchQuery.AnyWordsList;

            var mealGroups = new List<MealGroup>();
            // The nested loops form every combination of values; for example, 2 courses × 3
            // categories × 1 × 1 gives 6 groups, and one recipe can sit in several of them.
            foreach (var course in courses)
                foreach (var category in categories)
                    foreach (var collection in collections)
                        foreach (var word in words)
                        {
                            var mg = new MealGroup(course, category, collection, word);
                            foreach (var recipe in foundRecipes)
                            {
                                if ((course != null) && !RecipeCollection.RecipeContainsCourse(recipe, course))
                                    continue;
                                if ((category != null) && !RecipeCollection.RecipeContainsCategory(recipe, category))
                                    continue;
                                if ((collection != null) && !RecipeCollection.RecipeContainsCollection(recipe, collection))
                                    continue;
                                if ((word != null) && !RecipeCollection.RecipeContainsWord(recipe, word))
                                    continue;
                                mg.recipes.Add(recipe);
                            }
                            // Only keep groups that have at least one matching recipe
                            if (mg.recipes.Any())
                                mealGroups.Add(mg);
                        }


            var recipesForMeals = new List<Recipe>();
            // One counter per distinct value still present in a non-empty group; a dimension that
            // was not split has a single null counter.
            var usedCourses = mealGroups.Select(mg => mg.course).Distinct().Select(c => new UsedItem(c)).ToList();
            var usedCategories = mealGroups.Select(mg => mg.category).Distinct().Select(c => new UsedItem(c)).ToList();
            var usedCollections = mealGroups.Select(mg => mg.collection).Distinct().Select(c => new UsedItem(c)).ToList();
            var usedWords = mealGroups.Select(mg => mg.word).Distinct().Select(w => new UsedItem(w)).ToList();
            // Each pass picks one recipe and takes it out of every group, so the loop ends once
            // all matched recipes have been placed in the output order.
            while (mealGroups.Any())
            {
                // The least used values are those whose count equals the current minimum; for
                // example, after a pick from course A, with courses A and B, only B remains least
                // used for courses, while the lone null counters of unsplit dimensions stay at the
                // minimum.
                var leastUsedCourses = usedCourses.Where(uc => uc.usedCount == usedCourses.Min(ui => ui.usedCount)).ToList();
                var leastUsedCategories = usedCategories.Where(uc => uc.usedCount == usedCategories.Min(ui => ui.usedCount)).ToList();
                var leastUsedCollections = usedCollections.Where(uc => uc.usedCount == usedCollections.Min(ui => ui.usedCount)).ToList();
                var leastUsedWords = usedWords.Where(uc => uc.usedCount == usedWords.Min(ui => ui.usedCount)).ToList();

                // Get groups that have the least used
                var group = mealGroups.Where(mg => leastUsedCourses.Any(ui => ui.value == mg.course)
                                                    && leastUsedCategories.Any(ui => ui.value == mg.category)
                                                    && (leastUsedCollections.Any(ui => ui.value == mg.collection))
                                                    && (leastUsedWords.Any(ui => ui.value == mg.word))).ToList();
                // The fallbacks relax the match from all four dimensions to three, then two, then
                // one, and finally to any remaining group, so a pick is always possible while
                // groups remain.
                if (!group.Any())
                {
                    // Get groups that have three of the least used
                    group = mealGroups.Where(mg => (leastUsedCourses.Any(ui => ui.value == mg.course) && leastUsedCategories.Any(ui => ui.value == mg.category) && leastUsedCollections.Any(ui => ui.value == mg.collection))
                                                    || (leastUsedCourses.Any(ui => ui.value == mg.course) && leastUsedCategories.Any(ui => ui.value == mg.category) && leastUsedWords.Any(ui => ui.value == mg.word))
                                                    || (leastUsedCourses.Any(ui => ui.value == mg.course) && leastUsedCollections.Any(ui => ui.value == mg.collection) && leastUsedWords.Any(ui => ui.value == mg.word))
                                                    || (leastUsedCategories.Any(ui => ui.value == mg.category) && leastUsedCollections.Any(ui => ui.value == mg.collection) && leastUsedWords.Any(ui => ui.value == mg.word))
                                                    ).ToList();
                    if (!group.Any())
                    {
                        // Get groups that have two of the least used
                        group = mealGroups.Where(mg => (leastUsedCourses.Any(ui => ui.value == mg.course) && leastUsedCategories.Any(ui => ui.value == mg.category))
                                                        || (leastUsedCourses.Any(ui => ui.value == mg.course) && leastUsedCollections.Any(ui => ui.value == mg.collection))
                                                        || (leastUsedCourses.Any(ui => ui.value == mg.course) && leastUsedWords.Any(ui => ui.value == mg.word))
                                                        || (leastUsedCategories.Any(ui => ui.value == mg.category) && leastUsedCollections.Any(ui => ui.value == mg.collection))
                                                        || (leastUsedCategories.Any(ui => ui.value == mg.category) && leastUsedWords.Any(ui => ui.value == mg.word))
                                                        || (leastUsedCollections.Any(ui => ui.value == mg.collection) && leastUsedWords.Any(ui => ui.value == mg.word))
                                                       ).ToList();
                        if (!group.Any())
                        {
                            // Get groups that have one of the least used
                            group = mealGroups.Where(mg => leastUsedCourses.Any(ui => ui.value == mg.course)
                                                            || leastUsedCategories.Any(ui => ui.value == mg.category)
                                                            || leastUsedCollections.Any(ui => ui.value == mg.collection)
                                                            || leastUsedWords.Any(ui => ui.value == mg.word)
                                                           ).ToList();
                            if (!group.Any())
                            {
                                // Get all groups
                                group = mealGroups.ToList();
                            }
                        }
                    }
                }
                // Randomly select group
                group = group.OrderBy(r => random.Next()).ToList();
                var selectedRecipe = group[0].recipes[0];
                recipesForMeals.Add(selectedRecipe);

                // Walks backwards because empty groups are removed while indexing through the
                // list.
                for (var loop1 = mealGroups.Count - 1; loop1 >= 0; loop1--)
                {
                    mealGroups[loop1].recipes.Remove(selectedRecipe);
                    if (!mealGroups[loop1].recipes.Any())
                        mealGroups.Remove(mealGroups[loop1]);
                }

                // Update least used counts
                usedCourses.First(ui => ui.value == group[0].course).usedCount++;
                // As with the course above, each value of the chosen group, null included, gets
                // one more use, which moves the next pass toward values picked less often.
                usedCategories.First(ui => ui.value == group[0].category).usedCount++;
                usedCollections.First(ui => ui.value == group[0].collection).usedCount++;
                usedWords.First(ui => ui.value == group[0].word).usedCount++;
            }

            return recipesForMeals;
        }

        /// <summary>
        /// Null until GetNextRecipe first builds the cache; it is rebuilt with RandomSeed on every
        /// refill.
        /// </summary>
        private Random random;
        private List<Recipe> GetRecipesForQuery()
        {
            // Search results are shuffled with the seeded generator, so the same seed and the same
            // results give the same order.
            return RecipeCollection.Instance.SearchRecipes(this.MealPlanCreatorSearchQuery).OrderBy(r => random.Next()).ToList();
        }

        public int GetMealIndex(Meal meal)
        {
            // Flattens the meals of all days and finds the position by reference equality; with
            // one meal per day this equals the day index, and First throws if the meal is not in
            // the plan.
            return this.MealDayGroups.SelectMany(mdg => mdg.Meals).Select((sm, index) => new { Value = sm.Value, index = index }).First(g => (object)g.Value == (object)meal).index;
        }
        public int GetDateIndex(DateTime date)
        {
            // Uses exact DateTime equality, and group dates are date-only, so a date carrying a
            // time of day will not match and First will throw.
            return this.MealDayGroups.Select((mdg, index) => new { mdg.Date, index }).First(g => g.Date == date).index;
        }

        public void UpdateMealAfterEdit(Meal meal)
        {
            // Finds the day by the meal's date and replaces that day's single meal with the edited
            // one.
            this.MealDayGroups.First(mdg => mdg.Date == meal.MealDate).Meals[0].Value = meal;
        }

        public void MoveMeal(int fromIndex, int toIndex)
        {
            // Shifts the meals in between by one day, like removing and reinserting in a list,
            // while each day keeps its date; for example, from 1 to 3, day 1 takes day 2's meal,
            // day 2 takes day 3's, and day 3 takes the original day 1 meal.
            if (toIndex > fromIndex)
            {
                var temp = MealDayGroups[fromIndex].Meals.First().Value;
                for (int i = fromIndex; i < toIndex; i++)
                {
                    MoveMeal(MealDayGroups[i + 1].Meals.First().Value, i);
                }
                // The moved meal was saved in temp before the loop overwrote its slot.
                MoveMeal(temp, toIndex);
            }
            else if (fromIndex > toIndex)
            {
                var temp = MealDayGroups[fromIndex].Meals.First().Value;
                for (int i = fromIndex; i > toIndex; i--)
                {
                    MoveMeal(MealDayGroups[i - 1].Meals.First().Value, i);
                }
                MoveMeal(temp, toIndex);
            }
        }
        private void MoveMeal(Meal meal, int i)
        {
            MealDayGroups[i].Meals.First().Value = meal;
            // Keeps the meal's date in step with its new day, which UpdateMealAfterEdit and
            // GetDateIndex rely on.
            meal.MealDate = MealDayGroups[i].Date;
        }

        public async Task AddToMealPlanner(Action<string> showToast)
        {
            // Collects the meals in day order before saving them all in one call.
            var meals = MealDayGroups.SelectMany(mdg => mdg.Meals).Select(sm => sm.Value).ToList();
            await Meal.AddMeals(meals);
            // The toast reads as the count followed by the singular word only when exactly one
            // meal was added, for example "1 meal" versus "3 meals", then the added message.
            showToast(string.Format("{0} {1} {2}", meals.Count, meals.Count == 1 ? Localization.Core.AppResources.Meal_Meal.ToLower() : Localization.Core.AppResources.Meal_Meals.ToLower(), Localization.Core.AppResources.Meal_added_to_meal_planner));
        }

        public static async Task ShowMealPlanCreatorQueryFirstRunMessageIfRequired(object sender)
        {
            if (!AppSettings.HasBeenShownMealPlanCreatorQueryFirstRunMessage)
            {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, string.Format(Localization.Core.AppResources.MealPlanner_MealPlanCreatorQueryFirstRunMessage, Localization.Core.AppResources.App_Create), Localization.Core.AppResources.MealPlanner_Create_meal_plan);
                // The flag is set only after the message box has been awaited, so the message is
                // shown again if the call does not complete.
                AppSettings.HasBeenShownMealPlanCreatorQueryFirstRunMessage = true;
            }
        }

        public async Task ShowMealPlanCreatorListFirstRunMessageIfRequired(object sender)
        {
            // Shown only when the plan has at least one day, and then just once, tracked by its
            // own AppSettings flag.
            if (this.MealDayGroups.Count > 0 && !AppSettings.HasBeenShownMealPlanCreatorListFirstRunMessage)
            {
                await ServiceLocator.MessageBoxUtils.ShowMessageBox(sender, string.Format(Localization.Core.AppResources.MealPlanner_MealPlanCreatorListFirstRunMessage, Localization.Core.AppResources.App_Change, Localization.Core.AppResources.MealPlanner_Change_all_meals, Localization.Core.AppResources.RecipeView_Add_to_meal_planner), Localization.Core.AppResources.MealPlanner_Review_change_meals);
                AppSettings.HasBeenShownMealPlanCreatorListFirstRunMessage = true;
            }
        }
    }
}
