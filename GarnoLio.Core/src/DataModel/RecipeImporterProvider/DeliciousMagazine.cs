/*
 * Extracts ingredients and directions for deliciousmagazine.co.uk pages from the HTML under the
 * inherited recipeNode, on top of a SchemaOrgJson base. Ingredients come from li items in an
 * element whose class is exactly "ingredient-box", and directions come from the first ol beside
 * the method heading. Either field is left untouched when its container is missing.
 */
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class DeliciousMagazine : SchemaOrgJson
    {
        public override string Host => "deliciousmagazine.co.uk";

        public override Task CustomParse(
            System.Uri uri,
            HtmlAgilityPack.HtmlDocument htmlDoc,
            Recipe recipe,
            bool loadImage
        )
        {
            // The class attribute must equal "ingredient-box" as a whole, so a value such as
            // "ingredient-box wide" does not match.
            var ingredientsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredient-box").FirstOrDefault();
            if(ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants()
                    .Where(n => n.Name.ToLower() == "li")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                        ingredients.Select(s => Utils.CleanWhiteSpace(s))
                );
            }

            // Finds the first h2 with a "method-title" class token, climbs to its parent and takes
            // that parent's first ol. If no h2 matches, the null-conditional chain yields null
            // instead of throwing.
            var directionsNode = recipeNode.Descendants("h2")
                .Where(c => c.GetAttributeValue("class", "")
                    .Split(' ')
                    .Contains("method-title")
                )?
                .FirstOrDefault()?
                .ParentNode
                .Descendants("ol")
                .FirstOrDefault();
            if(directionsNode != null)
            {
                var directions = directionsNode.Descendants()
                    .Where(n => n.Name.ToLower() == "li")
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
