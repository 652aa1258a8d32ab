/*
 * Scrapes a whole recipe from page markup: the first div with "recipe" among its classes becomes
 * the shared recipeNode, and title, ingredients, directions, cooking time and yield are each read
 * from elements inside it by attribute. Nothing is set when that div is missing.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Saveur : EmptyProvider
    {
        public override string Host => "saveur.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipeNode = htmlDoc.DocumentNode.Descendants("div").Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe")).FirstOrDefault();

            if (recipeNode != null)
            {
                recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("property", "") == "name").Select(d => d.InnerText).FirstOrDefault();

                // One filter keeps "part-title" headings interleaved with "ingredient" entries in
                // page order; each class must equal the whole attribute.
                var ingredients = recipeNode.Descendants().Where(n => n.GetAttributeValue("class", "") == "ingredient" || n.GetAttributeValue("class", "") == "part-title").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));

                var directions = recipeNode.Descendants().Where(n => n.GetAttributeValue("class", "") == "instruction").Select(n => n.InnerText);
                // Directions are joined as plain separate lines, without the numbering flag.
                recipe.Directions = Utils.ConvertListToSeparateLines(directions.Select(s => Utils.CleanWhiteSpace(s)));

                // Only elements with a non-empty content attribute pass, so reading
                // Attributes["content"] finds a value; with no match, null is handed to
                // ParseXMLDuration.
                recipe.CookingTime = Utils.ParseXMLDuration(recipeNode.Descendants().Where(c => c.GetAttributeValue("property", "") == "cookTime" && c.GetAttributeValue("content", "") != string.Empty).Select(d => d.Attributes["content"].Value).FirstOrDefault());

                // The property name is compared ignoring case, so "recipeyield" also counts.
                recipe.ServingSize = recipeNode.Descendants().Where(c => c.GetAttributeValue("property", "").Equals("recipeYield", StringComparison.OrdinalIgnoreCase)).Select(n => n.InnerText).FirstOrDefault();
            }
        }
    }
}
