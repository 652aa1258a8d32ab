/*
 * Rebuilds the ingredients of a tasteline.com recipe from the first element with the ingredients
 * class token, leaving them unchanged if no such element exists.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class TasteLine : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "tasteline.com";
            }
        }

        public override Task CustomParse(
            System.Uri uri,
            HtmlDocument htmlDoc,
            Core.DataModel.Recipe recipe,
            bool loadImage)
        {
            var ingredientNode = recipeNode
                .Descendants()
                .Where(c => (c.GetAttributeValue("class", "")).Split(' ').Contains("ingredients"))
                .FirstOrDefault();
            if (ingredientNode != null)
            {
                // li and h3 elements are taken in document order, so group headings become lines
                // among the items; for example, an h3 "Sauce" followed by two li gives three
                // lines, each whitespace-cleaned.
                var ingredients = ingredientNode
                    .Descendants()
                    .Where(n => n.Name == "li" || n.Name == "h3")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                    ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }
            return Task.FromResult(true);
        }
    }
}
