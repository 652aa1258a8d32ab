/*
 * Fills a Recipe from a pbs.org page: title, ingredients, directions, servings, preparation time
 * and cooking time. Title, ingredients and directions are searched across the whole document; for
 * the two lists the search is limited to ul and ol elements with the matching class token.
 * Servings and both times are searched under recipeNode. Each time comes from the title attribute
 * of a value-title element, which Utils.ParseXMLDuration parses.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Pbs : EmptyProvider
    {
        public override string Host
        {
            get { return "pbs.org"; }
        }

        /// <summary>
        /// Title becomes null when no recipe-title element exists. Every other field is written
        /// only when its element is found.
        /// </summary>
        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            //Title
            recipe.Title = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-title")).FirstOrDefault()?.InnerText;

            //Ingredients
            var node = htmlDoc.DocumentNode.Descendants("ul")
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")).FirstOrDefault();
            if (node != null)
            {
                var ingredients = node.Descendants()
                .Where(n => n.Name.ToLower() == "li")
                .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            //Directions
            node = htmlDoc.DocumentNode.Descendants("ol")
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("directions"))
                .FirstOrDefault();
            if (node != null)
            {
                var directions = node.Descendants()
                .Where(n => n.Name.ToLower() == "li")
                .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), this.AddDirectionLineNumbers);
            }

            //Servings
            var yNode = recipeNode.Descendants()
            .Where(c => c.GetAttributeValue("class", "").ToLower() == "yield").FirstOrDefault();
            // The yield, preptime and cooktime lookups compare the whole lowercased class
            // attribute. So Yield matches but "yield extra" does not, unlike the token match used
            // elsewhere.
            if (yNode != null)
            {
                // Inside the yield element, the first element with an hritem class token supplies
                // the serving text. If there is none, ServingSize becomes null.
                recipe.ServingSize = yNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("hritem")).FirstOrDefault()?.InnerText;
            }

            //Prep time
            var pNode = recipeNode.Descendants()
            .Where(c => c.GetAttributeValue("class", "").ToLower() == "preptime").FirstOrDefault();
            if (pNode != null)
            {
                var dNode = pNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("value-title")).FirstOrDefault();
                if (dNode != null)
                {
                   // A missing title attribute reaches ParseXMLDuration as an empty string.
                   recipe.PreparationTime = Utils.ParseXMLDuration(dNode.GetAttributeValue("title", ""));
                }
            }

            //Cooking time
            var cNode = recipeNode.Descendants()
            .Where(c => c.GetAttributeValue("class", "").ToLower() == "cooktime").FirstOrDefault();
            if (cNode != null)
            {
                var dNode = cNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("value-title")).FirstOrDefault();
                if (dNode != null)
                {
                    // Cooking time uses the same value-title lookup, anywhere beneath the cooktime
                    // element.
                    recipe.CookingTime = Utils.ParseXMLDuration(dNode.GetAttributeValue("title", ""));
                }
            }

            // Nothing here is asynchronous, so a completed Task is returned.
            return Task.FromResult(true);
        }
    }
}
