/*
 * Builds an advanced search from word lists, a course filter and a calorie limit, and checks it
 * against recipes saved to the shared core database. The query is serialized and deserialized as
 * page state would be, and the restored copy is searched. This tests that the word lists are split
 * and that quoted phrases stay whole. It also checks that a nutrition query with no limit lets
 * recipes without calories through.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using Xunit;

namespace GarnoLio.Tests
{
    [Collection("Core")]
    public class SearchTests
    {
        /// <summary>
        /// The fixture is only taken so xUnit sets up the shared core before the test runs.
        /// </summary>
        public SearchTests(CoreFixture fixture)
        {
        }

        [Fact]
        public async Task AdvancedSearchWithANutritionQueryFindsTheMatchingRecipes()
        {
            // Only this recipe passes every filter: it has both words, the course and 210 kcal,
            // under the 300 limit.
            await new Recipe { Title = "Searchable red lentil soup", Ingredients = "200 g red lentils", Courses = new List<string> { "Search starters" }, NutCalories = 210 }.AddUpdateRecipe();
            // Excluded by the quoted phrase in NoneWords, and its 480 kcal is over the limit as
            // well.
            await new Recipe { Title = "Searchable bean soup", Ingredients = "1 can beans", Courses = new List<string> { "Search starters" }, NutCalories = 480 }.AddUpdateRecipe();
            // Lacks the word soup and has no course, so it never matches.
            await new Recipe { Title = "Searchable lentil salad", Ingredients = "100 g lentils", NutCalories = 150 }.AddUpdateRecipe();
            // This recipe has no calories, so the calorie limit drops it until the nutrition query
            // is cleared.
            await new Recipe { Title = "Searchable pea soup", Ingredients = "peas", Courses = new List<string> { "Search starters" } }.AddUpdateRecipe();

            var nutritionQuery = new NutritionQuery { NutCalories = 300, NutCaloriesValueComparer = ValueComparer.LessThan };
            var query = new AdvancedSearchQuery
            {
                AllWords = "searchable soup",
                NoneWords = "\"bean soup\"",
                CourseSearchMode = MultipleValueSearchMode.Any,
                Courses = new List<string> { "Search starters" },
                NutritionQuery = nutritionQuery
            };
            Assert.Equal(new[] { "searchable", "soup" }, query.AllWordsList);
            // The quotes make "bean soup" one phrase entry instead of two separate words.
            Assert.Equal(new[] { "bean soup" }, query.NoneWordsList);
            Assert.True(query.HasQuery);
            Assert.StartsWith("Calories", nutritionQuery.Description);
            Assert.EndsWith("300 kcal", nutritionQuery.Description);

            // The query survives the trip through the page's saved state.
            var restored = ObjectSerializer.Deserialize<AdvancedSearchQuery>(ObjectSerializer.Serialize(query));
            // The comparison ignores case, so a round trip that changed only letter case would
            // still count as equal.
            Assert.True(restored.CaseInsensitiveValueEquals(query));

            Assert.Equal(new[] { "Searchable red lentil soup" }, RecipeCollection.Instance.SearchRecipes(restored).Select(r => r.Title));

            // Without the nutrition limit the pea soup, which has no calories, is found too.
            restored.NutritionQuery = new NutritionQuery();
            // The expected order is alphabetical by title: pea before red.
            Assert.Equal(new[] { "Searchable pea soup", "Searchable red lentil soup" }, RecipeCollection.Instance.SearchRecipes(restored).Select(r => r.Title));
        }
    }
}
