/*
 * Reads a recipe back from microdata marked with itemprop names, filling ingredients, directions,
 * notes, courses, categories, source, serving size, nine nutrition values and up to ten photos. It
 * sets no Host, and IsValidRecipeFoundForCustomParser defers to RecipeHasTitleOnly for the recipe
 * found. Ingredients, directions and notes pass through GetAttributedStringFromHtmlNodes before
 * being joined into lines, while the other fields come from content attributes or inner text.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class GarnoLioBase : Microdata
    {
        public override bool IsValidRecipeFoundForCustomParser(Recipe recipe)
        {
            return RecipeHasTitleOnly(recipe);
        }

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Ingredients = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "ingredient").ToList().GetAttributedStringFromHtmlNodes().ConvertListToSeparateLines();
            // Directions are the li items under the first recipeInstructions element; with no such
            // element the null-conditional chain sets Directions to null.
            recipe.Directions = this.recipeNode.Descendants().FirstOrDefault(c => c.GetAttributeValue("itemprop", "") == "recipeInstructions")?.Descendants("li").ToList().GetAttributedStringFromHtmlNodes().ConvertListToSeparateLines();

            List<string> n1 = this.recipeNode.Descendants().FirstOrDefault(c => c.GetAttributeValue("itemprop", "") == "recipeNotes")?.Descendants("li").ToList().GetAttributedStringFromHtmlNodes();
            // Unlike directions, notes are only assigned when a recipeNotes element exists, so
            // notes already on the recipe remain otherwise.
            if (n1 != null)
            {
                recipe.Notes = n1.ConvertListToSeparateLines();
            }

            // Courses, categories, serving size and nutrition read the content attribute directly,
            // so each matching element is expected to carry one.
            recipe.Courses = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeCourse").Select(d => d.Attributes["content"].Value).ToList();
            recipe.Categories = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeCategory").Select(d => d.Attributes["content"].Value).ToList();
            recipe.Source = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeSource").Select(d => d.InnerText).FirstOrDefault();

            recipe.NutServingSize = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeNutServingSize").Select(d => d.Attributes["content"].Value).FirstOrDefault();

            // Looks up the first element with the given itemprop and hands its content, or null
            // when there is none, to NutritionFormat.NutrtionValueFromString for the nullable
            // value.
            Func<string, double?> nutritionValue = (s) =>
            {
                return NutritionFormat.NutrtionValueFromString(this.recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == s).Select(d => d.Attributes["content"].Value).FirstOrDefault());
            };

            recipe.NutCalories = nutritionValue("recipeNutCalories");
            recipe.NutTotalFat = nutritionValue("recipeNutTotalFat");
            recipe.NutSaturatedFat = nutritionValue("recipeNutSaturatedFat");
            recipe.NutCholesterol = nutritionValue("recipeNutCholesterol");
            recipe.NutSodium = nutritionValue("recipeNutSodium");
            recipe.NutTotalCarbohydrate = nutritionValue("recipeNutTotalCarbohydrate");
            recipe.NutDietaryFiber = nutritionValue("recipeNutDietaryFiber");
            recipe.NutSugars = nutritionValue("recipeNutSugars");
            recipe.NutProtein = nutritionValue("recipeNutProtein");

            // Existing photos are cleared first, so the recipe ends up with only the images found
            // here.
            recipe.ClearPhotos();
            // Checks itemprop photo0 through photo9 in order, taking the first img for each; a gap
            // such as a missing photo3 is skipped rather than ending the loop.
            for (int i = 0; i < 10; i++)
            {
                string imageUri = this.recipeNode.Descendants("img").Where(c => c.GetAttributeValue("itemprop", "") == string.Format("photo{0}", i)).Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();
                if (!string.IsNullOrEmpty(imageUri))
                {
                    byte[] image = await this.GetImage(uri, loadImage, imageUri);
                    // A null from GetImage adds nothing, so that slot simply drops out.
                    if (image != null)
                    {
                        recipe.AddPhoto(image);
                    }
                }
            }
        }
    }
}
