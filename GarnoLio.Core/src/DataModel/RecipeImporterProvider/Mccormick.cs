/*
 * Reads a mccormick.com recipe page into a Recipe. Title and serving size are taken from under
 * recipeNode, while the ingredient and preparation blocks are found by class token anywhere in
 * htmlDoc. Item texts are cleaned with Utils.CleanWhiteSpace and handed to the Utils list helpers.
 * The method returns an already completed task.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Mccormick : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "mccormick.com";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode
                .Descendants("h1")
                .Select(d => d.InnerText)
                .FirstOrDefault();

            // The serving count is the InnerText of the first element under recipeNode with the
            // recipe-about-count class token. It is null when no such element exists.
            recipe.ServingSize = recipeNode
                .Descendants()
                .Where(c =>
                    (c.GetAttributeValue("class", "") ?? "")
                    .Split(' ')
                    .Contains("recipe-about-count")
                )
                .Select(d => d.InnerText)
                .FirstOrDefault();

            HtmlNode htmlNodeParticles = htmlDoc.DocumentNode.Descendants()
                .Where(c =>
                    (c.GetAttributeValue("class", "") ?? "")
                    .Split(' ')
                    .Contains("recipe-about-module-details")
                ).FirstOrDefault();
            if (htmlNodeParticles != null)
            {
                // li and h2 nodes are taken in document order, so an h2 subheading stays next to
                // the items after it. For example, h2 Sauce then li 1 tsp salt gives those two
                // entries in that order.
                var ingredientList = htmlNodeParticles
                        .Descendants()
                        .Where(c => c.Name == "li" || c.Name == "h2")
                        .Select(n => n.InnerText);

                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                    ingredientList.Select(s => Utils.CleanWhiteSpace(s))
                );
            }

            // Only the first element carrying the preparation-module token is used, and its li
            // descendants at any depth become the numbered directions.
            HtmlNode htmlNodePreparation = htmlDoc.DocumentNode.Descendants()
                .Where(c =>
                    (c.GetAttributeValue("class", "") ?? "")
                    .Split(' ')
                    .Contains("preparation-module")
                ).FirstOrDefault();
            if (htmlNodePreparation != null)
            {
                var preparationList = htmlNodePreparation
                        .Descendants("li")
                        .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(
                    preparationList.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers
                );
            }

            return Task.FromResult(true);
        }
    }
}
