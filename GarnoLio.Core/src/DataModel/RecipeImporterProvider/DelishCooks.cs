/*
 * Parses pages where ingredients and instructions are plain paragraphs broken by line breaks, not
 * lists. After the first h1 under recipeNode supplies the title, each section is located by a
 * label element whose text is exactly "Ingredients" or "Instructions". The first p from that label
 * onward is split into lines at "<br>".
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using Utils = GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class DelishCooks : EmptyProvider
    {
        public override string Host => "delishcooks.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = (from d in recipeNode.Descendants("h1")
                            select d.InnerText).FirstOrDefault();

            // SkipWhile walks descendants in document order and drops everything before the first
            // element whose InnerText equals "Ingredients". The where clause then picks the first
            // p from that point on, the label included. For "<h3>Ingredients</h3><p>1 egg<br>2
            // cups milk</p>" this yields {"1 egg", "2 cups milk"}. Only the literal "<br>" splits,
            // so "<br/>" leaves a single piece.
            var ingredientDiv = (from c in recipeNode.Descendants()
                                 .SkipWhile(c => c.InnerText != "Ingredients")
                                 where c.Name == "p"
                                 select c.InnerHtml.Split(new string[] { "<br>" }, StringSplitOptions.None))
                                 .FirstOrDefault();
            // The pieces are passed on without whitespace cleanup. When no label or following p
            // exists, ingredientDiv is null when it is handed over.
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredientDiv);

            var directionsDiv = (from c in recipeNode.Descendants()
                                .SkipWhile(c => c.InnerText != "Instructions")
                                 where c.Name == "p"
                                 select c.InnerHtml.Split(new string[] { "<br>" }, StringSplitOptions.None))
                                .FirstOrDefault();
            // When no "Instructions" paragraph is found, directionsDiv is null and no directions
            // are produced.
            var directions = (from d2 in directionsDiv ?? new string[0]
                              select d2.Trim()).Where(d => !string.IsNullOrWhiteSpace(d));
            // Only trimmed, non-blank pieces are numbered, so the empty piece left after a
            // trailing "<br>" does not become a step.
            recipe.Directions = Utils.ConvertListToNumberedLines(directions, AddDirectionLineNumbers);

            return Task.FromResult(true);
        }
    }
}
