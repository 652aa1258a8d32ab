/*
 * Reads a recipe from RDFa markup using the v: vocabulary. The first element whose typeof is
 * v:Recipe, compared ignoring case, becomes the inherited recipeNode. Title, yield, ingredients,
 * instructions and photo are then taken from its descendants by exact, case-sensitive attribute
 * values. It returns false when no such element exists, and true otherwise.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    using Common = GarnoLio.Core.Common;

    public class RdfData : RecipeImporterProviderBase
    {
        /// <summary>
        /// Host is reported as an empty string rather than a site name.
        /// </summary>
        public override string Host
        {
            get
            {
                return string.Empty;
            }
        }

        public override async Task<bool> BaseParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // check if this is an RDFa recipe
            recipeNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("typeof", "").Equals("v:Recipe", StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            if (recipeNode != null)
            {
                // title
                recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("property", "") == "v:name")
                                .Select(d => d.InnerText).FirstOrDefault();
                // yield
                recipe.ServingSize = recipeNode.Descendants().Where(c => c.GetAttributeValue("property", "") == "v:yield")
                                .Select(n => n.InnerText).FirstOrDefault();
                // ingredients
                var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("typeof", "") == "v:Ingredient")
                                .Select(n => n.InnerText);
                // Each element typed v:Ingredient contributes its whole inner text,
                // whitespace-cleaned, as a single line.
                recipe.Ingredients = Common.Utils.ConvertListToSeparateLines(ingredients.Select(s => Common.Utils.CleanWhiteSpace(s)));

                // directions
                var instructions = recipeNode.Descendants().Where(c => c.GetAttributeValue("property", "") == "v:instructions")
                                .Select(n => n.InnerText)
                                .SelectMany(all => all.Split('\n', '\r').Select(d => Common.Utils.CleanWhiteSpace(d)).Where(s => !String.IsNullOrWhiteSpace(s)).Select(s => s), (all, direction) => direction);
                // Unlike ingredients, each v:instructions element is split on \n and \r, so one
                // block holding several lines yields several directions. Blank pieces are dropped
                // before numbering.
                recipe.Directions = Common.Utils.ConvertListToNumberedLines(instructions, AddDirectionLineNumbers);

                // photo
                var photo = recipeNode.Descendants("img").Where(c => c.GetAttributeValue("rel", "") == "v:photo")
                                .Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();
                // Only an img with rel v:photo and a non-empty src is loaded. A missing or empty
                // src skips straight to the Open Graph check below.
                if (!string.IsNullOrEmpty(photo))
                {
                    await LoadImage(uri, recipe, loadImage, photo);
                }
                if (recipe.Photo == null)
                {
                    await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
                }

                return true;
            }
            return false;
        }
    }
}
