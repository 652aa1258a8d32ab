/*
 * Extracts serving size, ingredients and preparation steps from kuechengoetter.de pages, locating
 * every part by an exact class token. The title is not set here. Each lookup takes the first
 * matching element, so only the first serving-size text, the first ingredient block and the first
 * preparation block are read.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class KuechenGoetter : EmptyProvider
    {
        public override string Host => "kuechengoetter.de";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Unlike the title lookups in other providers, there is no `??` fallback, so
            // ServingSize becomes null when the element is missing.
            recipe.ServingSize = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-information__item-text"))
                                .FirstOrDefault()?
                                .InnerText;

            var ingredients = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredients"))
                                .FirstOrDefault();

            if (ingredients != null)
            {
                // h3 group headings are kept in document order between their li items, so each
                // heading stays above the ingredients it introduces.
                var ingredientsList = ingredients.Descendants().Where(c => c.Name == "li" || c.Name == "h3").Select(n => n.InnerText);
                recipe.Ingredients = ingredientsList.Select(s => s.CleanWhiteSpace()).ConvertListToSeparateLines();
            }

            var directions = htmlDoc.DocumentNode.Descendants()
                                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-preparation"))
                                .FirstOrDefault();

            if (directions != null)
            {
                // Only li items inside the preparation block become steps, and each one is
                // numbered separately.
                var directionsList = from d in directions.Descendants("li") select d.InnerText;
                recipe.Directions = directionsList.Select(s => s.CleanWhiteSpace()).ConvertListToNumberedLines(AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
