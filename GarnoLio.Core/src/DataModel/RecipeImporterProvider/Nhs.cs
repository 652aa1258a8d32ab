using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Nhs : EmptyProvider
    {
        public override string Host
        {
            get { return "www.nhs.uk"; }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            //Ingredients
            var node = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("id", "").Split(' ').Contains("ingredients")).FirstOrDefault();
            // If the element is missing, Ingredients keeps any earlier value.
            if (node != null)
            {
                var ingredients = node.Descendants()
                .Where(n => n.Name.ToLower() == "li")
                .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            //Directions
            node = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("id", "").Split(' ').Contains("method"))
                .FirstOrDefault();
            if (node != null)
            {
                // A paragraph is skipped only when its class attribute is exactly link. A p with
                // class "link other" is still kept, because the whole attribute is compared.
                var directions = node.Descendants()
                .Where(n => n.Name.ToLower() == "p" && n.GetAttributeValue("class", "") != "link")
                .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), this.AddDirectionLineNumbers);
            }

            // Nothing is awaited, so a completed Task is returned.
            return Task.FromResult(true);
        }
    }
}
