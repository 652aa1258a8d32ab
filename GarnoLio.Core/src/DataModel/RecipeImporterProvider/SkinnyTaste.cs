/*
 * Finds the recipe block by a case-insensitive "recipe" class token and stores it in the inherited
 * recipeNode, then reads ingredients and numbered directions from the "ingredients" and
 * "instructions" sections inside it. Either list is left alone when its section is absent.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class SkinnyTaste : SchemaOrgJson
    {
        public override string Host => "skinnytaste.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Lowercasing before the split lets "Recipe" or "RECIPE" match too; the first matching
            // element in document order is taken.
            recipeNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").ToLower().Split(' ').Contains("recipe")).FirstOrDefault();

            if (recipeNode != null)
            {
                var ingredientsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Equals("ingredients", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (ingredientsNode != null)
                {
                    // h4 headings are kept along with li items so section titles appear in order
                    // between the ingredients.
                    var ingredients = ingredientsNode.Descendants().Where(n => n.Name.ToLower() == "li" || n.Name.ToLower() == "h4").Select(n => n.InnerText);
                    recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
                }

                var stepsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Equals("instructions", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (stepsNode != null)
                {
                    // The same li-plus-h4 selection applies here, so headings reach the numbering
                    // call mixed in with the steps.
                    var steps = stepsNode.Descendants().Where(n => n.Name.ToLower() == "li" || n.Name.ToLower() == "h4").Select(n => n.InnerText);
                    recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
                }
            }
        }
    }
}
