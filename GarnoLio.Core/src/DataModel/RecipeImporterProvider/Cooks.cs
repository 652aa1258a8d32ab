/*
 * Importer for cooks.com on the microformat parser; it takes the title from the first element with
 * the fn class and gathers directions from every element whose class is exactly instructions.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Cooks : Microformat
    {
        public override string Host => "cooks.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // InnerHtml is read so a title split by br tags joins into one line, e.g.
            // "Apple<br>Pie" gives "Apple Pie"; with no fn element the title becomes null.
            recipe.Title = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("fn")).Select(d => d.InnerHtml.Replace("<br>", " ")).FirstOrDefault();

            IEnumerable<IEnumerable<HtmlNode>> rows = this.recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "instructions").Select(all => all.Descendants());
            List<string> directions = new List<string>();
            foreach (var row in rows)
            {
                // Each non-blank text node becomes its own direction, so text split by br tags or inline
                // elements yields separate lines.
                directions.AddRange(row.Where(n => n.Name == "#text").Select(n => n.InnerText.Trim()).Where(t => t.Length > 0));
            }

            // Numbering follows the inherited AddDirectionLineNumbers, which this class does not
            // override.
            recipe.Directions = directions.ConvertListToNumberedLines(AddDirectionLineNumbers);

            return Task.FromResult(true);
        }
    }
}
