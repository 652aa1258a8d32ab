/*
 * Fills a recipe's ingredients and directions from an ajinomoto.co.jp page by finding the first
 * element that carries each section's class token and reducing its items to whitespace-cleaned
 * text. Ingredient entries come from dl elements and become one line each, while direction entries
 * come from div elements and become numbered lines.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Ajinomoto : EmptyProvider
    {
        public override string Host { get { return "ajinomoto.co.jp"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The class attribute is split on single spaces, so the token matches anywhere in a
            // multi-class value; a missing attribute gives an empty string and no match.
            var ingredientsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipeMaterialList")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode.Descendants("dl").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("makeList")).FirstOrDefault();
            if (directionsNode != null)
            {
                var directions = directionsNode.Descendants("div").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
