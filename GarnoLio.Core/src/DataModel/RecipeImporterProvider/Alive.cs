/*
 * Fills a Recipe from an alive.com page by matching elements on their exact class attribute. The
 * title and serving size come from the post header, ingredients and directions from the p elements
 * of their content blocks, and nutrition from one text block split into pieces. A missing
 * ingredient, direction or nutrition block leaves that field unset. The open graph image is loaded
 * last.
 */
using GarnoLio.Core.Interface;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Alive : EmptyProvider
    {
        public override string Host => "alive.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, global::GarnoLio.Core.DataModel.Recipe recipe, bool loadImage)
        {
            // The class is compared as a whole string, so an element that carries another class
            // beside "postHeader-title" does not match, and with no match Title becomes null.
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "postHeader-title").Select(d => d.InnerText).FirstOrDefault();
            recipe.ServingSize = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "postHeader-subTitle").Select(d => d.InnerText).FirstOrDefault();

            var ingredientNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "postContent-ingredients").FirstOrDefault();
            if (ingredientNode != null)
            {
                var ingredeitens = ingredientNode.Descendants("p").Select(n => n.InnerText);
                recipe.Ingredients = global::GarnoLio.Core.Common.Utils.ConvertListToSeparateLines(ingredeitens);
            }

            var directionNode = (htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "postContent-directions").FirstOrDefault());
            if (directionNode != null)
            {
                var directions = directionNode.Descendants("p").Select(n => n.InnerText);
                recipe.Directions = global::GarnoLio.Core.Common.Utils.ConvertListToNumberedLines(directions.Select(s => global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            var nutrition = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "postContent-nutritionalInfo").Select(d => d.InnerText).FirstOrDefault();
            if (!string.IsNullOrEmpty(nutrition))
            {
                // Splitting on commas, parentheses and semicolons gives one piece per nutrient,
                // e.g. "calories 250, total fat 12g (sat. fat 3g)" yields "calories 250", " total
                // fat 12g " and "sat. fat 3g".
                var nutritionItems = nutrition.Split(new char[] { ',', '(', ')', ';' });
                // getValue takes the first piece that contains the label, case-sensitively, and
                // parses the first decimal in it; when no piece contains the label, FirstOrDefault
                // gives null.
                Func<string, double?> getValue = s => nutritionItems.Where(n => n.Contains(s)).Select(n => global::GarnoLio.Core.DataModel.NutritionFormat.NutrtionValueFromStringInvariantCulture(global::GarnoLio.Core.Common.Utils.ExtractFirstDecimalFromString(n))).FirstOrDefault();
                recipe.NutCalories = getValue("calories");
                recipe.NutTotalFat = getValue("total fat");
                recipe.NutSaturatedFat = getValue("sat. fat");
                recipe.NutCholesterol = getValue("cholesterol");
                recipe.NutSodium = getValue("sodium");
                recipe.NutTotalCarbohydrate = getValue("total carbohydrates");
                recipe.NutDietaryFiber = getValue("fibre");
                recipe.NutSugars = getValue("sugars");
                recipe.NutProtein = getValue("protein");
            }

            await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
        }
    }
}
