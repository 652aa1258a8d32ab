/*
 * Fills a Recipe from a tudogostoso.com.br page, using microdata itemprop attributes for the
 * yield, ingredients and instructions and a dt-duration element for cooking time. The title is
 * searched in the whole document and the rest in recipeNode, and no image is loaded.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class TudoGostoso : EmptyProvider
    {
        public override string Host { get { return "tudogostoso.com.br"; } }

        public override System.Threading.Tasks.Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-title").Select(d => d.InnerText).FirstOrDefault();
            recipe.ServingSize = recipeNode.Descendants().Where(c =>
            {
                // Only this comparison ignores case, so itemprop="RecipeYield" also matches.
                return String.Equals(c.GetAttributeValue("itemprop", ""), "recipeYield", StringComparison.OrdinalIgnoreCase);
            }).Select(n => n.InnerText).FirstOrDefault();

            // The datetime value of the first dt-duration element is handed to ParseXMLDuration.
            // When no such element exists, it receives null.
            recipe.CookingTime = Utils.ParseXMLDuration(recipeNode.Descendants().Where(c =>
            {
                return c.GetAttributeValue("class", "") == "dt-duration";
            }).Select(d => d.Attributes["datetime"].Value).FirstOrDefault());

            // Ingredients is set even when no element matches, in which case it is built from an
            // empty sequence.
            var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeIngredient").Select(n => n.InnerText);
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));

            var directionsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeInstructions").FirstOrDefault();
            if (directionsNode != null)
            {
                var directions = directionsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult<bool>(true); ;
        }
    }
}
