/*
 * Reads the title, ingredients and directions from a codigococina.com page, taking each from the
 * first element whose class marks that section. Each list found is reduced to whitespace-cleaned
 * inner text; ingredients are joined as separate lines and directions as numbered lines.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Codigococina : EmptyProvider
    {
        public override string Host { get { return "codigococina.com"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Unlike the other lookups, this compares the whole class attribute, so "entry-title"
            // must be the only class; with no match, Title becomes null.
            recipe.Title = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "entry-title").Select(d => d.InnerText).FirstOrDefault();

            var ingredientsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("shortcode-ingredients")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("shortcode-directions")).FirstOrDefault();
            if (directionsNode != null)
            {
                // h3 headings inside the directions stay in document order beside the li steps, so
                // they are numbered as steps too.
                var directions = directionsNode.Descendants().Where(n => n.Name == "li" || n.Name == "h3").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
