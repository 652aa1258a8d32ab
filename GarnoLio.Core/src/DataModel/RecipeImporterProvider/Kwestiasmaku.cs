/*
 * Reads a kwestiasmaku.com recipe page's HTML into a Recipe. Title and serving size are read from
 * under recipeNode, and the ingredient and preparation blocks are found by class token in the
 * whole document. Their li texts are cleaned and passed to the Utils list helpers, and the method
 * returns a completed task.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Kwestiasmaku : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "kwestiasmaku.com";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Title comes from the first descendant of any tag whose itemprop attribute equals
            // name exactly. Unlike the class lookups below, this is a whole-value comparison, not
            // a token search.
            recipe.Title = recipeNode
                .Descendants()
                .Where(c =>
                    (c.GetAttributeValue("itemprop", "") ?? "") == "name"
                )
                .Select(d => d.InnerText)
                .FirstOrDefault();

            recipe.ServingSize = recipeNode
                .Descendants()
                .Where(c =>
                    (c.GetAttributeValue("class", "") ?? "")
                    .Split(' ')
                    .Contains("field-name-field-ilosc-porcji")
                )
                .Select(d => d.InnerText)
                .FirstOrDefault();

            // Ingredients and preparation are both searched from the document root. When a block
            // is missing, the matching Recipe property keeps whatever value it had.
            HtmlNode htmlNodeParticles = htmlDoc.DocumentNode.Descendants()
                .Where(c =>
                    (c.GetAttributeValue("class", "") ?? "")
                    .Split(' ')
                    .Contains("field-name-field-skladniki")
                ).FirstOrDefault();
            if (htmlNodeParticles != null)
            {
                var ingredientList = htmlNodeParticles
                        .Descendants("li")
                        .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                    ingredientList.Select(s => Utils.CleanWhiteSpace(s))
                );
            }

            HtmlNode htmlNodePreparation = htmlDoc.DocumentNode.Descendants()
                .Where(c =>
                    (c.GetAttributeValue("class", "") ?? "")
                    .Split(' ')
                    .Contains("field-name-field-przygotowanie")
                ).FirstOrDefault();
            if (htmlNodePreparation != null)
            {
                // Only li items are read, so text placed directly in the block outside list items
                // is left out of Directions.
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
