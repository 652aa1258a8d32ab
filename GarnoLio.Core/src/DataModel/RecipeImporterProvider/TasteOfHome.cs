using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class TasteOfHome : SchemaOrgJson
    {
        public override string Host => "tasteofhome.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {// Overriding the JSON+LD here, since some strings in the directions aren't being trimmed.
            recipeNode = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("itemtype", "").Equals("https://schema.org/recipe", StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();

            if(recipeNode != null)
            {
                var directionsNode = recipeNode.Descendants()
                    .Where(c =>
                        c.GetAttributeValue("itemprop", "").Equals("recipeInstructions", StringComparison.OrdinalIgnoreCase)
                        || c.GetAttributeValue("id", "").Equals("instructions", StringComparison.OrdinalIgnoreCase)
                    ).FirstOrDefault();
                if(directionsNode != null)
                {
                    // Only span elements whose class is exactly "rd_name" are kept; any other text
                    // inside the instructions element is ignored.
                    var directions = directionsNode.Descendants()
                        .Where(n => n.Name.ToLower() == "span")
                        .Where(n => n.GetAttributeValue("class", "") == "rd_name")
                        .Select(n => n.InnerText);
                    recipe.Directions = Utils.ConvertListToNumberedLines(
                        directions.Select(s => Utils.CleanWhiteSpace(s)),
                        AddDirectionLineNumbers
                    );
                }
            }
            else
            {
                // Fallback: the document root becomes recipeNode, so the class search covers the
                // whole page.
                recipeNode = htmlDoc.DocumentNode;
                if(recipeNode != null)
                {
                    var directionsNode = recipeNode.Descendants()
                        .Where(c => c.GetAttributeValue("class", "")
                        .Split(' ').Contains("recipe-directions"))
                        .FirstOrDefault();
                    // If no container matches, Directions is left unchanged.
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
                }
            }
            return Task.FromResult(true);
        }
    }
}
