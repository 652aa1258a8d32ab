/*
 * Fills in a recipe's title, ingredients and directions from a cleaneatingmag.com page by
 * searching the descendants of the inherited recipeNode. Each section is found by its own marker,
 * and a section whose marker is absent leaves that field as it was, except the title, which is
 * always assigned. Ingredient and direction texts go through Utils.CleanWhiteSpace before being
 * joined into lines.
 */
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class CleanEatingMag : Microdata
    {
        public override string Host => "cleaneatingmag.com";

        public override Task CustomParse(Uri uri, HtmlAgilityPack.HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // FirstOrDefault yields null when no element has itemprop exactly "headline", so Title
            // is then set to null.
            recipe.Title = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("itemprop", "") == "headline")
                .Select(d => d.InnerText)
                .FirstOrDefault();
            // The heading text must equal "Ingredients" exactly, with no surrounding whitespace;
            // its parent element then serves as the ingredient container.
            var ingredientsNode = recipeNode.Descendants("h3")
                .Where(c => c.InnerText == "Ingredients")
                .FirstOrDefault()?
                .ParentNode;
            if(ingredientsNode != null)
            {
                // h4 elements are kept alongside recipeIngredient items in document order, so
                // sub-headings land between the ingredients they head.
                var ingredients = ingredientsNode.Descendants()
                    .Where(c => c.GetAttributeValue("itemprop", "") == "recipeIngredient" || c.Name == "h4")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                        ingredients.Select(s => Utils.CleanWhiteSpace(s))
                );
            }

            var directionsNode = recipeNode.Descendants()
                    .Where(c =>
                        c.GetAttributeValue("itemprop", "").Equals("recipeInstructions", StringComparison.OrdinalIgnoreCase)
                        || c.GetAttributeValue("id", "").Equals("instructions", StringComparison.OrdinalIgnoreCase)
                    ).FirstOrDefault();
            if(directionsNode != null)
            {
                var directions = directionsNode.Descendants()
                    .Where(n => n.Name.ToLower() == "p")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(
                    directions.Select(s => Utils.CleanWhiteSpace(s)),
                    AddDirectionLineNumbers
                );
            }
            return Task.FromResult(true);
        }
    }
}
