/*
 * Pulls one host's ingredient list from the elements under recipeNode marked
 * itemprop="recipeIngredient" and writes them into the recipe, one cleaned line per element.
 * Title, directions and everything else are left to the Microdata base class it extends.
 */
using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{

    /// <summary>
    /// http://dk-kogebogen.dk/!/!Australske_tern_med_kanel_og_honning!/?lang=da
    /// </summary>
    public class DkKogebogen : Microdata
    {
        public override string Host { get { return "dk-kogebogen.dk"; } }

        public async override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // ingredients
            var ing = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeIngredient").Select(n => n.InnerText);
            // If no element matches, the query yields an empty sequence rather than null, and that
            // empty sequence is still passed to the converter.
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ing.Select(s => Utils.CleanWhiteSpace(s)));
            
            // done
            await Task.FromResult(true);
        }
    }
}
