using HtmlAgilityPack;
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class BiteNZ : Microdata
    {
        public override string Host { get { return "www.bite.co.nz"; } }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Ingredients are unformatted raw HTML within a table
            var ingredientsTable = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredients").FirstOrDefault();
            // The class attribute must equal "ingredients" exactly; class="ingredients wide" would
            // not match, and Ingredients stays untouched.
            if (ingredientsTable != null)
            {
                // InnerText joins the text of every cell in a row, so each tr becomes one
                // ingredient line, including rows of nested tables.
                var rows = ingredientsTable.Descendants("tr").Select(n => n.InnerText);
                recipe.Ingredients = ConvertListToSeparateLines(rows.Select(s => s.CleanWhiteSpace()));
            }

            return Task.FromResult(true);
        }


    }
}
