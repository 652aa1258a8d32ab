/*
 * Shares one recipe as text at scale 2 and prints two copies of it as HTML at scale 1, checking
 * the scaled amounts, the time and source formatting, and the print settings' effect on the
 * markup.
 */
using System.Collections.Generic;
using GarnoLio.Core.DataModel;
using Localization.Core;
using Xunit;

namespace GarnoLio.Tests
{
    [Collection("Core")]
    public class RecipeFormatTests
    {
        public RecipeFormatTests(CoreFixture fixture)
        {
        }

        [Fact]
        public async System.Threading.Tasks.Task ARecipeIsSharedAsTextAndPrintedAtItsScale()
        {
            var recipe = new Recipe { Title = "Shared scones", ServingSize = "Makes 6", Ingredients = "1 1/2 cups flour\n1 egg", Directions = "Mix & bake.", PreparationTime = 75, Source = "https://www.example.com/scones" };

            // Scale 2 doubles every quantity: Makes 6 becomes Makes 12, 1 1/2 cups becomes 3 and 1
            // egg becomes 2; 75 minutes shows as 1 hour 15 mins and the source as its host name.
            var text = RecipeFormat.GetTextDescription(recipe, "2");
            Assert.StartsWith("Shared scones", text);
            Assert.Contains(AppResources.Recipe_Serving_size + ": Makes 12", text);
            Assert.Contains(AppResources.Recipe_Preparation_time + ": 1 " + AppResources.TimeFormatting_hour + " 15 " + AppResources.TimeFormatting_mins, text);
            Assert.Contains("3 cups flour", text);
            Assert.Contains("2 egg", text);
            Assert.Contains(AppResources.Recipe_Source + ": www.example.com", text);

            RecipePrintPageLayoutItem.SelectedRecipePrintPageLayoutItem = RecipePrintPageLayoutItem.AllItems.Find(i => i.Value == RecipePrintPageLayout.Compact);
            RecipePrintTextSizeItem.SelectedRecipePrintTextSizeItem = RecipePrintTextSizeItem.AllItems.Find(i => i.Value == RecipePrintTextSize.Large);
            // Large text gives 14pt, the Compact layout puts no page break between the two copies,
            // and the ampersand in the directions comes out HTML-escaped.
            var html = await RecipeFormat.GetHtmlDescriptionForPrinting(new List<Recipe> { recipe, recipe }, "1");
            Assert.Contains("font-size:14pt", html);
            Assert.DoesNotContain("page-break-after", html);
            Assert.Contains("<div>Mix &amp; bake.</div>", html);
        }
    }
}
