/*
 * Fills a recipe from theloop.ca by class name. The title comes from the first "p-name" token
 * under recipeNode, the ingredients from every "p-ingredient" element, and the directions from the
 * li items in the first "e-instructions" node anywhere in the document. The Open Graph image load
 * is awaited last.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class TheLoopCa : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "theloop.ca";
            }
        }

        public override async Task CustomParse(Uri uri, HtmlAgilityPack.HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("p-name")).Select(d => d.InnerText).FirstOrDefault();

            // Here the class must equal "p-ingredient" exactly. The list is assigned even when no
            // element matches.
            var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "p-ingredient").Select(n => n.InnerText);
            recipe.Ingredients = ConvertListToSeparateLines(ingredients.Select(s => CleanWhiteSpace(s)));

            var recipeBody = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("e-instructions")).FirstOrDefault();
            // Directions are only replaced when the instructions node exists.
            if (recipeBody != null)
            {
                var directions = recipeBody.Descendants("li").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // A nice big image of the recipe is saved as open graph
            await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
        }
    }
}
