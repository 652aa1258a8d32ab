/*
 * Fills a Recipe from a nickstellino.com page, using the element ids of its labelled fields:
 * title, servings, ingredients, directions and the recipe image. Each section is the first element
 * whose id contains the given token. Paragraphs inside the ingredients and directions elements
 * become lines. The image's src is passed to the inherited LoadImage together with the page uri
 * and the loadImage flag.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class NickStellino : EmptyProvider
    {
        public override string Host
        {
            get { return "nickstellino.com"; }
        }

        /// <summary>
        /// Title and ServingSize are assigned even when their element is missing, in which case
        /// they become null. They keep the raw InnerText, without the whitespace cleanup applied to
        /// the lists.
        /// </summary>
        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            //Title
            recipe.Title = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("id", "").Split(' ').Contains("ContentPlaceHolder1_lblH1")).FirstOrDefault()?.InnerText;

            recipe.ServingSize = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("id", "").Split(' ').Contains("ContentPlaceHolder1_lblServes")).FirstOrDefault()?.InnerText;

            //Ingredients
            var node = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("id", "").Split(' ').Contains("ContentPlaceHolder1_lblIngredients")).FirstOrDefault();
            // Without the ingredients element, any earlier Ingredients value stays as it was.
            if (node != null)
            {
                var ingredients = node.Descendants()
                .Where(n => n.Name.ToLower() == "p")
                .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            //Directions
            node = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("id", "").Split(' ').Contains("ContentPlaceHolder1_lblDirections"))
                .FirstOrDefault();
            if (node != null)
            {
                var directions = node.Descendants()
                .Where(n => n.Name.ToLower() == "p")
                .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), this.AddDirectionLineNumbers);
            }

            //Image
            var imgNode = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("id", "").Split(' ').Contains("ContentPlaceHolder1_imgRec"))
                .FirstOrDefault();
            if(imgNode != null) {
                // The src value is passed exactly as it appears in the page. An absent or empty
                // src skips image loading entirely.
                var imgUrl = imgNode.GetAttributeValue("src", "");
                if (!string.IsNullOrEmpty(imgUrl))
                {
                    await this.LoadImage(uri, recipe, loadImage, imgUrl);
                }
            }
        }
    }
}
