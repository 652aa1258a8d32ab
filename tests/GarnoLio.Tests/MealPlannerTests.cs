/*
 * Walks a meal plan from creation to editing. A search over recipes of one course fills a plan for
 * working days, the plan is saved into MealCollection, and the planner page model then shows,
 * moves and copies one meal. The planner model reads the calendar type and current date from
 * MealCollection, so these are set before it is populated. The page is repopulated after every
 * change so that it picks up the saved meals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.DataModel;
using Xunit;

namespace GarnoLio.Tests
{
    [Collection("Core")]
    public class MealPlannerTests
    {
        /// <summary>
        /// This only joins the Core collection's shared fixture; nothing is set up for each test.
        /// </summary>
        public MealPlannerTests(CoreFixture fixture)
        {
        }

        [Fact]
        public async Task APlanFromASearchIsAddedAndItsMealsMovedAndCopied()
        {
            // Both recipes carry a course name made up for this test, which is the course the
            // search asks for.
            foreach (var title in new[] { "Planner stew", "Planner curry" })
            {
                await new Recipe { Title = title, Ingredients = "1 onion", Courses = new List<string> { "Planner course" } }.AddUpdateRecipe();
            }

            var friday = new DateTime(2031, 1, 3);
            var dinner = MealTypeData.DinnerMealType;
            var creator = new MealPlannerCreatorPageModel
            {
                MealPlanCreatorSearchQuery = new MealPlanCreatorSearchQuery
                {
                    MealType = dinner,
                    NumberOfDays = 3,
                    StartDate = friday,
                    ExcludeWeekends = true,
                    Courses = new List<string> { "Planner course" }
                }
            };
            // Builds the plan in memory. Nothing is stored until AddToMealPlanner is called.
            creator.CreateMealPlan();

            // Weekends are skipped: Friday, Monday, Tuesday, each with one of the found recipes.
            Assert.Equal(new[] { friday, friday.AddDays(3), friday.AddDays(4) }, creator.MealDayGroups.Select(g => g.Date));
            var plannedMeals = creator.MealDayGroups.Select(g => g.Meals.Single().Value).ToList();
            Assert.All(plannedMeals, m => Assert.Contains(m.Title, new[] { "Planner stew", "Planner curry" }));
            Assert.All(plannedMeals, m => Assert.Equal(dinner.Name, m.MealTypeName));
            string toast = null;
            await creator.AddToMealPlanner(t => toast = t);
            // The toast starts with the number of meals added, here 3 for the three planned days.
            Assert.StartsWith("3 ", toast);

            var model = new MealPlannerPageModel();
            MealCollection.Instance.CalendarType = MealPlannerCalendarType.Weekly;
            // The weekly view is placed on the Monday, and the checks below expect it to include
            // the Wednesday and Thursday after it.
            MealCollection.Instance.CurrentDate = friday.AddDays(3);
            model.PopulateMealDayGroups();
            var monday = model.MealDayGroups.Single(g => g.Date == friday.AddDays(3));
            // plannedMeals[1] belongs to the second planned day, which is the Monday.
            Assert.Equal(plannedMeals[1].Title, monday.Meals.Single().Value.Title);

            // Move Monday's meal to Wednesday; it stays selected on its new day.
            model.MealPlannerPageMode = MealPlannerPageMode.Moving;
            var meal = monday.Meals.Single().Value;
            // The meal is selected before the move, which is what lets it show as checked on its
            // new day after repopulating.
            model.SelectedMeals.Add(meal);
            // Monday plus two days is the Wednesday.
            meal.MealDate = friday.AddDays(5);
            await meal.SaveChanges();
            model.PopulateMealDayGroups();
            Assert.Empty(model.MealDayGroups.Single(g => g.Date == friday.AddDays(3)).Meals);
            Assert.True(model.MealDayGroups.Single(g => g.Date == friday.AddDays(5)).Meals.Single().IsChecked);

            // Copy it to Thursday.
            model.MealPlannerPageMode = MealPlannerPageMode.Copying;
            var copy = new Meal();
            copy.CopyFrom(meal);
            // A new Id makes the copy a second meal rather than the same meal saved again.
            copy.Id = Guid.NewGuid().ToString();
            copy.MealDate = friday.AddDays(6);
            await Meal.AddMeals(new[] { copy });
            // Ending selection returns the page to Default mode and unchecks every meal, as the
            // last two assertions confirm.
            model.EndSelectionMode();
            model.PopulateMealDayGroups();
            Assert.Equal(MealPlannerPageMode.Default, model.MealPlannerPageMode);
            Assert.Equal(meal.Title, model.MealDayGroups.Single(g => g.Date == friday.AddDays(6)).Meals.Single().Value.Title);
            Assert.All(model.MealDayGroups.SelectMany(g => g.Meals), m => Assert.False(m.IsChecked));
        }
    }
}
