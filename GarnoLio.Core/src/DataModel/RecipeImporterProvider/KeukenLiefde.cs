/*
 * Reads a keukenliefde.nl recipe page's HTML into a Recipe. Title and serving size come from
 * elements under recipeNode, matched by tag name and class token. The ingredient and preparation
 * blocks are looked up anywhere in htmlDoc. Each block's item texts pass through
 * Utils.CleanWhiteSpace before the Utils list helpers combine them, with AddDirectionLineNumbers
 * passed along for directions. Nothing is awaited, so an already completed task is returned.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class KeukenLiefde : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "keukenliefde.nl";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The class attribute is split on single spaces and matched by whole token, so
            // class="article-title big" matches while "article-title-main" does not. With no
            // match, Title is set to null rather than left as it was.
            recipe.Title = recipeNode
                .Descendants("h1")
                .Where(c =>
                    (c.GetAttributeValue("class", "") ?? "")
                    .Split(' ')
                    .Contains("article-title")
                )
                .Select(d => d.InnerText)
                .FirstOrDefault();

            recipe.ServingSize = recipeNode
                .Descendants()
                .Where(c =>
                    (c.GetAttributeValue("class", "") ?? "")
                    .Split(' ')
                    .Contains("aantal")
                )
                .Select(d => d.InnerText)
                .FirstOrDefault();

            // The ingredient block is searched from the document root, not from recipeNode, and
            // only the first element with the ingredients token is used.
            HtmlNode htmlNodeParticles = htmlDoc.DocumentNode.Descendants()
                .Where(c =>
                    (c.GetAttributeValue("class", "") ?? "")
                    .Split(' ')
                    .Contains("ingredients")
                ).FirstOrDefault();
            if (htmlNodeParticles != null)
            {
                // The query is deferred until the Utils helper enumerates it. em, li and h3 nodes
                // are kept in document order, so h3 headings sit among the items, and
                // whitespace-only texts are dropped.
                var ingredientList = htmlNodeParticles
                        .Descendants()
                        .Where(c => c.Name == "em" || c.Name == "li" || c.Name == "h3")
                        .Select(n => n.InnerText)
                        .Where(s => !string.IsNullOrWhiteSpace(s));

                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                    ingredientList.Select(s => Utils.CleanWhiteSpace(s))
                );
            }

            HtmlNode htmlNodePreparation = htmlDoc.DocumentNode.Descendants()
                .Where(c =>
                    (c.GetAttributeValue("class", "") ?? "")
                    .Split(' ')
                    .Contains("preparation")
                ).FirstOrDefault();
            if (htmlNodePreparation != null)
            {
                var preparationList = htmlNodePreparation
                        .Descendants("p")
                        .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(
                    preparationList.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers
                );
            }

            return Task.FromResult(true);
        }
    }
}
