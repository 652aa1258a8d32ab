using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    /// <summary>
    /// The last-resort parser for pages with no recipe markup: it finds the ingredients and the
    /// directions by the class or id of their container, or by a heading such as "Ingredients"
    /// followed by a list or paragraphs. Only fields still empty are filled.
    /// </summary>
    public class RecipeImporterNodeParser : RecipeImporterProviderBase
    {
        private static readonly string[] IngredientWords = { "ingredient", "zutaten", "ingrédients", "ingredienti", "ingredientes", "ingrediënten", "ingredienser" };
        private static readonly string[] DirectionWords = { "direction", "instruction", "method", "preparation", "step", "zubereitung", "préparation", "preparazione", "preparación", "bereiding", "instruktioner" };
        private static readonly string[] HeadingNames = { "h1", "h2", "h3", "h4", "h5", "h6", "strong", "b", "p", "dt", "span", "div" };

        public override string Host => string.Empty;

        /// <summary>
        /// Succeeds when the recipe then has a title and either ingredients or directions.
        /// </summary>
        public override async Task<bool> BaseParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipeNode = htmlDoc.DocumentNode;

            if (!recipe.HasTitle)
            {
                var title = recipeNode.Descendants("meta").Where(c => c.GetAttributeValue("property", "") == "og:title").Select(n => n.GetAttributeValue("content", "")).FirstOrDefault(s => !string.IsNullOrWhiteSpace(s))
                    ?? recipeNode.Descendants("h1").Select(n => n.InnerText).FirstOrDefault(s => !string.IsNullOrWhiteSpace(s))
                    ?? recipeNode.Descendants("title").Select(n => n.InnerText).FirstOrDefault();
                recipe.Title = Utils.CleanWhiteSpace(WebUtils.HtmlDecode(title));
            }

            if (!recipe.HasIngredients)
                recipe.Ingredients = Utils.ConvertListToSeparateLines(FindLines(IngredientWords));

            if (!recipe.HasDirections)
                recipe.Directions = Utils.ConvertListToNumberedLines(FindLines(DirectionWords), AddDirectionLineNumbers);

            if (recipe.Photo == null)
                await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);

            return RecipeHasTitleAndEitherIngredientsOrDirections(recipe);
        }

        /// <summary>
        /// The lines of the first container whose class or id holds one of the words, else of
        /// the list or paragraphs after the first short heading that starts with one of them.
        /// </summary>
        private List<string> FindLines(string[] words)
        {
            var containers = recipeNode.Descendants()
                .Where(n => n.Name != "li" && n.Name != "body" && n.Name != "html" && (ContainsWord(n.GetAttributeValue("class", ""), words) || ContainsWord(n.GetAttributeValue("id", ""), words)));
            foreach (var container in containers)
            {
                var lines = CleanLines(container.Descendants("li"));
                if (lines.Count == 0)
                    lines = CleanLines(container.Descendants("p"));
                if (lines.Count > 0)
                    return lines;
            }

            var heading = recipeNode.Descendants()
                .Where(n => HeadingNames.Contains(n.Name) && !n.Descendants().Any(d => d.Name == "li" || d.Name == "p"))
                .FirstOrDefault(n => IsHeading(n.InnerText, words));
            if (heading == null)
                return new List<string>();

            // The heading may sit inside a wrapper (a strong in a p, say); the list follows the outermost
            // element that holds only the heading's text.
            while (heading.ParentNode != null && heading.ParentNode.Name != "body" && Utils.CleanWhiteSpace(heading.ParentNode.InnerText) == Utils.CleanWhiteSpace(heading.InnerText))
                heading = heading.ParentNode;

            var following = new List<HtmlNode>();
            for (var sibling = heading.NextSibling; sibling != null; sibling = sibling.NextSibling)
            {
                if (sibling.NodeType != HtmlNodeType.Element)
                    continue;
                if (sibling.Name == "ul" || sibling.Name == "ol")
                    return CleanLines(sibling.Descendants("li"));
                if (sibling.Name != "p" || IsHeading(sibling.InnerText, IngredientWords) || IsHeading(sibling.InnerText, DirectionWords))
                    break;
                following.Add(sibling);
            }

            return CleanLines(following);
        }

        private static bool ContainsWord(string value, string[] words)
        {
            value = value.ToLowerInvariant();
            return words.Any(w => value.Contains(w));
        }

        private static bool IsHeading(string text, string[] words)
        {
            text = Utils.CleanWhiteSpace(WebUtils.HtmlDecode(text)).ToLowerInvariant();
            return text.Length > 0 && text.Length < 40 && words.Any(w => text.StartsWith(w));
        }

        private static List<string> CleanLines(IEnumerable<HtmlNode> nodes)
        {
            return nodes.Select(n => Utils.CleanWhiteSpace(WebUtils.HtmlDecode(n.InnerText)))
                .Where(s => !string.IsNullOrWhiteSpace(s))
                .ToList();
        }
    }
}
