/*
 * Overrides CustomParse for draxe.com to set ingredients from the li elements of the
 * "list-ingredients" block, each cleaned of extra white space. No other recipe field or image is
 * set here.
 */
using GarnoLio.Core.Interface;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Draxe : SchemaOrgJson
    {
        public override string Host => "draxe.com";
        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, global::GarnoLio.Core.DataModel.Recipe recipe, bool loadImage)
        {
            var ingredientNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "list-ingredients").FirstOrDefault();            
            if(ingredientNode != null)
            {
                var ingredients = ingredientNode.Descendants("li").Select(n => n.InnerText);
                recipe.Ingredients = global::GarnoLio.Core.Common.Utils.ConvertListToSeparateLines(ingredients.Select(s => global::GarnoLio.Core.Common.Utils.CleanWhiteSpace(s)));
            }
            // Nothing is awaited, so an already completed Task<bool> is returned as the Task.
            return Task.FromResult(true);
        }
    }
}
