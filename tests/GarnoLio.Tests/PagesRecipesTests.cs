/*
 * These tests check the data-model rules behind the recipe pages, without the device UI. They call
 * the static paging helpers on RecipeViewDataModel and the shared singleton collections:
 * ingredient view state, courses and recent searches. Recipes and searches are added through the
 * same stores the pages use, so results depend on the state held in the "Core" collection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.DataModel;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The rules the recipe pages rest on: paging through recipes in the view page, ticking
    /// ingredients while cooking, and adding a course from the select dialog.
    /// </summary>
    [Collection("Core")]
    public class PagesRecipesTests
    {
        /// <summary>
        /// The fixture is taken only so xUnit shares the "Core" setup with this class, and the
        /// constructor uses nothing from it.
        /// </summary>
        public PagesRecipesTests(CoreFixture fixture)
        {
        }

        [Fact]
        public async Task PagingSkipsRecipesDeletedSinceTheListWasMade()
        {
            var first = new Recipe { Title = "Paging first" };
            var deleted = new Recipe { Title = "Paging deleted" };
            var last = new Recipe { Title = "Paging last" };
            foreach (var recipe in new[] { first, deleted, last })
            {
                await recipe.AddUpdateRecipe();
            }

            // The id list is made before the delete, as a list page would have built it earlier.
            var ids = new List<string> { first.Id, deleted.Id, last.Id };
            await deleted.DeleteRecipe();

            // From index 0, index 1 is deleted and skipped, so the next recipe is at index 2. Its
            // scale is taken from the parallel list at that index, which is "2".
            Assert.Equal(last.Id, RecipeViewDataModel.GetNextRecipe(0, ids, new List<string> { null, null, "2" }, out string scale, out int nextIndex).Id);
            Assert.Equal(2, nextIndex);
            Assert.Equal("2", scale);
            // Stepping back from 2 also skips the deleted index 1. A null scales list is accepted.
            Assert.Equal(first.Id, RecipeViewDataModel.GetPreviousRecipe(2, ids, null, out _, out int previousIndex).Id);
            Assert.Equal(0, previousIndex);
            // There is nothing after the last index, so the helper returns null.
            Assert.Null(RecipeViewDataModel.GetNextRecipe(2, ids, null, out _, out _));
        }

        [Fact]
        public async Task TickedIngredientsFollowTheScale()
        {
            var recipe = new Recipe { Title = "Ticked soup", Ingredients = "2 onions\n1 l stock" };
            await recipe.AddUpdateRecipe();

            RecipeViewStateCollection.Instance.ToggleIngredientState(recipe, 1);
            var ingredients = RecipeViewStateCollection.Instance.GetSelectableScaledIngredients(recipe, "2");

            Assert.Equal(new[] { false, true }, ingredients.Select(i => i.IsChecked));
            Assert.StartsWith("4", ingredients[0].Value.UnformattedValue);

            // Toggling the same line again clears its tick.
            RecipeViewStateCollection.Instance.ToggleIngredientState(recipe, 1);
            Assert.False(RecipeViewStateCollection.Instance.GetSelectableScaledIngredients(recipe, "1")[1].IsChecked);
        }

        [Fact]
        public async Task ACourseAddedFromTheSelectDialogIsInTheList()
        {
            // The name must not exist before the test, so it assumes the store does not already
            // hold it.
            Assert.False(CourseCollection.Instance.ContainsName("Select dialog course"));

            await CourseCollection.Instance.CreateItem("Select dialog course");

            // The lookup is checked with a different letter case, so name matching must ignore
            // case.
            Assert.True(CourseCollection.Instance.ContainsName("select DIALOG course"));
            // Names must stay in step with List, in the same order.
            Assert.Equal(CourseCollection.Instance.List.Select(c => c.Name), CourseCollection.Instance.Names);
        }

        [Fact]
        public void RecentSearchesKeepPinnedOnesFirstAndDropTheOldest()
        {
            var searches = RecentSearchCollection.Instance;
            // This adds MaximumUnpinnedSearches + 1 searches, so "recent 0" is dropped and the
            // last entry is "recent 1". Pinning it and adding "recent new" must give the order
            // recent 1 (pinned), recent new, then recent N down to recent 2, which is still N
            // unpinned searches.
            for (int i = 0; i <= RecentSearchCollection.MaximumUnpinnedSearches; i++)
            {
                searches.Add("recent " + i);
            }

            searches.Pin(searches.RecentSearches.Last());
            searches.Add("recent new");

            Assert.Equal("recent 1", searches.RecentSearches[0].Description);
            Assert.True(searches.RecentSearches[0].IsPinned);
            Assert.Equal("recent new", searches.RecentSearches[1].Description);
            Assert.Equal(RecentSearchCollection.MaximumUnpinnedSearches, searches.RecentSearches.Count(s => !s.IsPinned));
            // The saved setting holds one line per search, in the same order. Substring(2) drops
            // each line's two-character prefix before the description.
            Assert.Equal(searches.RecentSearches.Select(s => s.Description), Core.DataModel.AppSettings.RecentSearches.Split('\n').Select(l => l.Substring(2)));
        }
    }
}
