/*
 * Fills a Recipe from a page, then awaits an image load at the end. The title comes from the first
 * h2 in the first recipe-card-wrapper. The servings and ingredients come from under recipeNode,
 * and the directions come from the first ordered list in recipe-directions. The image comes from
 * the first img in the recipe image field. Ingredients, directions and image are each skipped when
 * their container is missing, while the title and servings become null instead.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class NaturalGrocers : EmptyProvider
    {
        public override string Host => "naturalgrocers.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The ?. stops at a missing wrapper, so Title becomes null rather than throwing.
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-card-wrapper")).FirstOrDefault()?.Descendants("h2").Select(d => d.InnerText).FirstOrDefault();
            recipe.ServingSize = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("serve-size")).Select(d => d.InnerText).FirstOrDefault();


            var ingredientsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredients")).FirstOrDefault();
            if (ingredientsNode != null)
            {
                // Elements with either class are kept together in document order. As a result,
                // title-field elements appear as their own lines among the ingredients.
                var ingredients = ingredientsNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredients-item") || c.GetAttributeValue("class", "").Split(' ').Contains("field--name-field-title")).Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var stepsNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-directions")).FirstOrDefault();
            if (stepsNode != null)
            {
                var steps = stepsNode.Descendants("ol").FirstOrDefault()?.Descendants("li").Select(n => n.InnerText);
                if (steps != null)
                {
                    recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
                }
            }
            var imageNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("field--name-field-recipe-image")).FirstOrDefault();
            if (imageNode != null)
            {
                // FirstOrDefault yields null when the field holds no img. An img without a src
                // yields "", which is still passed on to LoadImage.
                var imgSrc = imageNode.Descendants("img").Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();
                if (imgSrc != null)
                {
                    await LoadImage(uri, recipe, loadImage, imgSrc);
                }
            }

        }
    }
}
