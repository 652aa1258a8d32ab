/*
 * Fills a recipe's ingredients and directions from the element marked itemprop="articleBody" on a
 * parsed page, running synchronously and returning an already-completed task. List items under
 * unordered lists become ingredient lines, and items under ordered lists become direction lines.
 */
namespace GarnoLio.DataModel.RecipeImporterProvider
{
    using HtmlAgilityPack;
    using GarnoLio.Core.Common;
    using GarnoLio.Core.DataModel;
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    public class Telegraph : SchemaOrgJson
    {
        public override string Host => "telegraph.co.uk";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var articleBody = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("itemprop", "") == "articleBody").FirstOrDefault();
            // Without an articleBody element the recipe is left untouched.
            if (articleBody == null)
            {
                return Task.FromResult(true);
            }

            var h5ul = articleBody.Descendants("ul");
            if (h5ul != null)
            {
                // SelectMany over every ul, and Descendants rather than direct children, so items
                // in nested lists are gathered too, in document order.
                var ingArray = h5ul.SelectMany(n => n.Descendants("li")).Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingArray.Select(s => Utils.CleanWhiteSpace(s)));
            }

            var h5ol = articleBody.Descendants("ol");
            if (h5ol != null)
            {
                var dirArray = h5ol.SelectMany(n => n.Descendants("li")).Select(n => n.InnerText);
                // AddDirectionLineNumbers decides whether the cleaned direction lines get numbers.
                recipe.Directions = Utils.ConvertListToNumberedLines(dirArray.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
