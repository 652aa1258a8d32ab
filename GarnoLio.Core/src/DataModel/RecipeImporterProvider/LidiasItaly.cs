/*
 * Fills a Recipe from a lidiasitaly.com page that has already been parsed into an HtmlDocument.
 * Host names the site this EmptyProvider subclass handles. CustomParse finds each section by a CSS
 * class token, turns its list items into ingredient lines and its paragraphs into direction lines,
 * and reads an image URL from an inline background style, which it hands to the inherited
 * LoadImage.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class LidiasItaly : EmptyProvider
    {
        public override string Host
        {
            get { return "lidiasitaly.com"; }
        }

        /// <summary>
        /// Title is always assigned, so it becomes null when there is no header-banner element or
        /// no h1 inside it; the other fields are set only when their section is found. Class tests
        /// split the attribute on spaces, so only a whole token matches: header-banner-large would
        /// not count.
        /// </summary>
        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            //Title
            recipe.Title = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("header-banner"))
                .FirstOrDefault()?.Descendants()
                    .Where(n => n.Name.ToLower() == "h1")
                    .Select(n => n.InnerText).FirstOrDefault();

            //Ingredients
            var node = htmlDoc.DocumentNode.Descendants()
            .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("box-ingredients"))
                .FirstOrDefault();
            if (node != null) 
            {
                var ingredients = node.Descendants()
                .Where(n => n.Name.ToLower() == "li")
                .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            //Directions
            node = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-text"))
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
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-image"))
                .FirstOrDefault();
            if(imgNode != null) {
                // For a style of background-image:url('/img/x.jpg'); TrimEnd strips the trailing
                // semicolon, parenthesis and quote, and removing the prefix leaves /img/x.jpg.
                var imgUrl = imgNode.GetAttributeValue("style", "").Trim().TrimStart("background-image:url('").TrimEnd('\'', ')', ';');
                // An element without a usable style skips image loading and leaves the recipe's
                // image untouched.
                if (!string.IsNullOrEmpty(imgUrl))
                {
                    await this.LoadImage(uri, recipe, loadImage, imgUrl);
                }
            }
        }
    }
}
