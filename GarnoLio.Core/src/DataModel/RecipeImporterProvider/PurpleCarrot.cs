/*
 * Rebuilds the directions of a purplecarrot.com recipe from elements carrying the c-recipe-step
 * class, taking the first paragraph of each as one numbered step.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class PurpleCarrot : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "purplecarrot.com";
            }
        }

        public override Task CustomParse(
            System.Uri uri,
            HtmlDocument htmlDoc,
            Core.DataModel.Recipe recipe,
            bool loadImage)
        {
            // The class attribute is split on spaces, so the step class matches even among other
            // classes. Each step yields its p descendants in document order, and Directions is
            // assigned even when no step is found.
            var directions = recipeNode
                .Descendants()
                .Where(c => (c.GetAttributeValue("class", "")).Split(' ').Contains("c-recipe-step"))
                .Select(n => n.Descendants("p"));

            // A step block without a paragraph is skipped, so it does not stop the
            // whole parse.
            recipe.Directions = Utils.ConvertListToNumberedLines(directions
                .Where(n => n.Any() && n.First().Name.ToLower() == "p")
                .Select(s => Utils.CleanWhiteSpace(s.First().InnerText)), AddDirectionLineNumbers);
            return Task.FromResult(true);
        }
    }
}
