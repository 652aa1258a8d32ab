/*
 * Imports recipes for one host with no structured-data base, storing the element whose class is
 * exactly recipe__inner (case ignored) in the inherited recipeNode. If that element is missing,
 * nothing is set; if its content element is missing, only the title is set. Ingredients and
 * directions are cut out of content by heading text.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class RachaelRay : EmptyProvider
    {
        public override string Host => "rachaelray.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipeNode = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Equals("recipe__inner", StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();

            if (recipeNode != null)
            {
                recipe.Title = recipeNode.Descendants()
                        .Where(c => c.Name == "h1").Select(d => d.InnerText).FirstOrDefault();

                var content = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("content")).FirstOrDefault();
                if (content != null)
                {
                    // Descendants come in document order, so nodes are skipped until one whose
                    // text starts with Ingredients, and taking stops at the first one starting
                    // with Preparation; the Ingredients node itself is kept when it is a p or li.
                    var ingredients = content.Descendants()
                            .SkipWhile(c => !c.InnerText.StartsWith("Ingredients", StringComparison.CurrentCultureIgnoreCase))
                            .TakeWhile(c => !c.InnerText.StartsWith("Preparation", StringComparison.CurrentCultureIgnoreCase))
                            .Where(n => n.Name == "p" || n.Name == "li")
                            .Select(n => Utils.CleanWhiteSpace(n.InnerText));
                    recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);

                    // Everything from the first node starting with Preparation to the end of
                    // content is taken, so any trailing paragraphs or list items also become
                    // steps.
                    var directions = content.Descendants()
                        .SkipWhile(c => !c.InnerText.StartsWith("Preparation", StringComparison.CurrentCultureIgnoreCase))
                        .Where(n => n.Name == "p" || n.Name == "li")
                        .Select(n => Utils.CleanWhiteSpace(n.InnerText));
                    recipe.Directions = Utils.ConvertListToNumberedLines(directions, AddDirectionLineNumbers);

                    // Uses the first img anywhere under recipeNode, and only when the content
                    // element was found.
                    var imageUrl = recipeNode.Descendants("img").Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();

                    if (!string.IsNullOrEmpty(imageUrl))
                    {
                        await LoadImage(uri, recipe, loadImage, imageUrl);
                    }
                }
            }
        }
    }
}
