/*
 * Fills the servings, cooking time, ingredients and directions of a zeta.nu recipe by class names.
 * Servings and cooking time are assigned even when their element is missing. The two lists are
 * written only when their container is found.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class ZetaNu : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "zeta.nu";
            }
        }

        public override Task CustomParse(
            System.Uri uri,
            HtmlDocument htmlDoc,
            Core.DataModel.Recipe recipe,
            bool loadImage)
        {
            // The portions text is used raw, without the whitespace cleanup applied to the list
            // lines.
            recipe.ServingSize = recipeNode
                .Descendants()
                .Where(c => c.GetAttributeValue("class", "") == "recipe_portions")
                .Select(d => d.InnerText)
                .FirstOrDefault();

            // Only a cooking time is read here; the preparation time is not set.
            recipe.CookingTime = Utils.ParseTime(recipeNode
                .Descendants()
                .Where(c => c.GetAttributeValue("class", "") == "RecipeHead__MetaTime")
                .Select(d => d.InnerText)
                .FirstOrDefault());

            // The container is found by the IngredientList class token, but each row must carry
            // IngredientList__Row as its entire class value, so a row with an extra class is
            // skipped.
            var ingredientsNode = recipeNode
                .Descendants()
                .Where(c => (c.GetAttributeValue("class", "")).Split(' ').Contains("IngredientList"))
                .FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode
                    .Descendants()
                    .Where(c => c.GetAttributeValue("class", "") == "IngredientList__Row")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                    ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = recipeNode
                .Descendants()
                .Where(c => (c.GetAttributeValue("class", "")).Split(' ').Contains("RecipeInstructions"))
                .FirstOrDefault();
            if (directionsNode != null)
            {
                // Each li under the instructions block becomes one numbered step.
                var directions = directionsNode
                    .Descendants("li")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions
                    .Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }
            return Task.FromResult(true);
        }
    }
}
