/*
 * Replaces a recipe's title with the text of the first element under recipeNode whose itemprop
 * tokens include both "name" and "headline".
 */
using HtmlAgilityPack;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class OliveMagazine : Microdata
    {
        public override string Host
        {
            get
            {
                return "olivemagazine.com";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // itemprop="name headline" matches, but "name" alone does not. With no match, Title
            // becomes null.
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "").Split(' ').Contains("name") && c.GetAttributeValue("itemprop", "").Split(' ').Contains("headline")).Select(d => d.InnerText).FirstOrDefault();
            return Task.FromResult(true);
        }
    }
}
