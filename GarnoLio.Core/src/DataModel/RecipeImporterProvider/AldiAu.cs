/*
 * Fills a Recipe from an aldi.com.au page by reading two fixed regions. The article with id
 * main-content gives the title, numbered directions and image. The aside with id sidebar gives the
 * ingredients and serving size. Each region is handled on its own, so a page missing one still
 * fills the other's fields.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class AldiAu : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "aldi.com.au";
            }
        }

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            //Whole area is in 1 <article>, no classes to differentiate the areas, it's a bit crazy!
            HtmlNode articleNode = htmlDoc.DocumentNode.Descendants("article").Where(c => c.GetAttributeValue("id", "") == "main-content").FirstOrDefault();
            if (articleNode != null)
            {
                recipe.Title = articleNode.Descendants("h2").Select(d => d.InnerText).FirstOrDefault();

                // Every li at any depth inside the article is taken as a direction step, because
                // no class marks the directions list.
                var directions = articleNode.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                // Each step is cleaned of extra whitespace, then joined as numbered lines, with
                // AddDirectionLineNumbers passed through.
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);

                //Image load
                HtmlNode imageNode = articleNode.Descendants("img").FirstOrDefault();
                if (imageNode != null)
                {
                    // Indexing Attributes by name gives null for an img without "src", so the
                    // value is read with an empty default.
                    var src = imageNode.GetAttributeValue("src", "");
                    if (!string.IsNullOrEmpty(src))
                        await LoadImage(uri, recipe, loadImage, src);
                }
            }

            //Sidenav for ingredients and servings
            HtmlNode sidebarNode = htmlDoc.DocumentNode.Descendants("aside").Where(c => c.GetAttributeValue("id", "") == "sidebar").FirstOrDefault();
            // This runs even when the article was not found, since the sidebar is looked up from
            // the document root.
            if (sidebarNode != null)
            {
                // Here the li items become plain separate lines, unlike the numbered directions
                // above.
                var ingredients = sidebarNode.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));

                // The whole paragraph text is kept with its label, e.g. "Serves: 4" rather than
                // "4".
                recipe.ServingSize = sidebarNode.Descendants("p").Where(c => c.InnerText.Contains("Serves:")).Select(d => d.InnerText).FirstOrDefault();
            }
        }
    }
}
