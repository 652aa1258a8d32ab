/*
 * Fills a recipe from bare page metadata: the title comes from an og:title element, and
 * LoadOpenGraphImage is awaited only when no photo is set yet. BaseParse returns true whatever it
 * finds.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class EmptyProvider : RecipeImporterProviderBase
    {
        public override string Host => string.Empty;

        public async override Task<bool> BaseParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipeNode = htmlDoc.DocumentNode;

            // Takes the content of the first element whose property is og:title, and sets Title to
            // null when there is none.
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("property", "") == "og:title")
                .Select(n => n.GetAttributeValue("content", "")).FirstOrDefault();

            if (recipe.Photo == null)
            {
                // still not able to load image
                await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
            }

            return true;
        }
    }
}
