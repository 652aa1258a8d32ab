/*
 * Fills the ingredients and directions of a sirogohan.com recipe from its list and howto markup,
 * leaving either field untouched when its container is missing.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Sirogohan : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "sirogohan.com";
            }
        }

        public override Task CustomParse(
            System.Uri uri,
            HtmlDocument htmlDoc,
            Core.DataModel.Recipe recipe,
            bool loadImage)
        {
            // The first element whose class is exactly disc-list or a-list is found and its parent
            // is taken, so li items from every list under that parent are collected; for example,
            // two sibling lists of three items give six lines.
            var ingredientsNode = recipeNode
                .Descendants()
                .Where(c => (c.GetAttributeValue("class", "") == "disc-list") || (c.GetAttributeValue("class", "") == "a-list"))
                .FirstOrDefault()?.ParentNode;
            if (ingredientsNode != null)
            {
                var ingredients = ingredientsNode
                    .Descendants()
                    .Where(n => n.Name == "li")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                    ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = recipeNode
                .Descendants()
                .Where(c => (c.GetAttributeValue("class", "")).Split(' ').Contains("howto"))
                .FirstOrDefault();
            if (directionsNode != null)
            {
                // h3 and p elements are kept in document order, so each heading becomes its own
                // numbered line ahead of the paragraphs under it.
                var directions = directionsNode
                    .Descendants()
                    .Where(n => n.Name == "h3" || n.Name == "p")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions
                    .Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
