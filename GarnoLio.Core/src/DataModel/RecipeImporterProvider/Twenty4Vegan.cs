/*
 * Sets the title for twenty4vegan.de pages from the first h2 anywhere in the document and returns
 * a completed task.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Twenty4Vegan : Microdata
    {
        public override string Host
        {
            get
            {
                return "twenty4vegan.de";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Because the search starts at DocumentNode, any earlier h2 on the page wins over a
            // later one.
            recipe.Title = htmlDoc.DocumentNode
                .Descendants("h2")
                .Select(d => d.InnerText).FirstOrDefault();

            return Task.FromResult(true);
        }
    }
}
