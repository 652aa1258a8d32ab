/*
 * Fills a shopping list with a recipe's ingredients at two scales and follows the list through
 * combining, checking, reordering, deleting and exporting as text. Global list settings are set
 * first because display lines depend on them: similar items merge into one line, and no grouping
 * splits the lines. ShoppingListDisplayItems is the ordered view the page shows. The test edits it
 * directly before ReorderShoppingListItems writes the new order back to the items.
 */
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.DataModel;
using Xunit;

namespace GarnoLio.Tests
{
    [Collection("Core")]
    public class ShoppingListTests
    {
        public ShoppingListTests(CoreFixture fixture)
        {
        }

        [Fact]
        public async Task ItemsFromARecipeAreCombinedCheckedReorderedDeletedAndShared()
        {
            // These settings are static and stay set for later tests in the process.
            ShoppingListCollection.ShoppingListItemGroupType = ShoppingListItemGroupType.None;
            ShoppingListCollection.ShoppingListCombineSimilarItems = true;
            // With a serving size of 4, scale 2 doubles every amount.
            var recipe = new Recipe { Title = "Pancakes", Ingredients = "1 cup flour\n2 eggs\n1 cup milk", ServingSize = "4" };
            await recipe.AddUpdateRecipe();

            var list = await ShoppingList.AddNew("Party");
            Assert.Contains(list, ShoppingListCollection.Instance.List);
            // The recipe's ingredients as written and for 8 servings, as the add-to-shopping-list
            // page hands them.
            foreach (var scale in new[] { "1", "2" })
            {
                // Each pass adds three items, so the two passes add six.
                await list.AddNewShoppingListItems(recipe.ScaledIngredientsAsLines(scale)
                    .Select(l => new AddToShoppingListItem(AddToShoppingListItemType.Ingredient, l.UnformattedValue, recipe.Id, true)));
            }

            Assert.Equal(6, list.ShoppingListItems.Count);
            var lines = list.ShoppingListDisplayItems.OfType<ShoppingListDisplayItem>().ToList();
            // Quantities combine: 1 + 2 = 3 cup flour, 1 + 2 = 3 cup milk, 2 + 4 = 6 eggs.
            Assert.Equal(new[] { "3 cup flour", "3 cup milk", "6 eggs" }, lines.Select(l => l.Name).OrderBy(n => n));
            var flour = lines.Single(l => l.Name == "3 cup flour");
            Assert.Equal(2, flour.ShoppingListItems.Count);

            // Checking the combined line checks both items and moves it to the checked group.
            await list.UpdateShoppingListDisplayItemIsChecked(flour, true);
            Assert.All(flour.ShoppingListItems, i => Assert.True(i.IsChecked));
            // The count is 1 with two items checked, because both sit under the one flour line.
            Assert.Equal(1, list.CheckedShoppingListItemsCount);
            // With false the text leaves the checked flour line out.
            Assert.DoesNotContain("flour", list.GetTextDescription(false));

            // A drag of the last unchecked line to the top of its group renumbers the positions.
            var items = list.ShoppingListDisplayItems;
            // This swaps the first unchecked line with the line after it, as a drag in the list
            // view would.
            var first = items.IndexOf(items.OfType<ShoppingListDisplayItem>().First(l => !l.IsChecked));
            var second = first + 1;
            var moved = (ShoppingListDisplayItem)items[second];
            items.RemoveAt(second);
            items.Insert(first, moved);
            await list.ReorderShoppingListItems();
            // Lines higher in the list get the larger Position, so the moved line now outranks the
            // one below it.
            Assert.True(moved.ShoppingListItems[0].Position > ((ShoppingListDisplayItem)items[second]).ShoppingListItems[0].Position);

            await list.DeleteCheckedShoppingListItems();
            // Deleting the checked line removes both of its flour items: 6 − 2 = 4.
            Assert.Equal(4, list.ShoppingListItems.Count);
            var text = list.GetTextDescription(true);
            // The text starts with the list's name.
            Assert.StartsWith("Party", text);
            Assert.Contains("6 eggs", text);
            Assert.Contains("3 cup milk", text);
        }
    }
}
