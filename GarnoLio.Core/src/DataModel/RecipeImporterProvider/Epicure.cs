/*
 * Reads schema.org microdata under recipeNode. The itemprop values name, recipeYield, prepTime,
 * cookTime and ingredient supply the title, servings, the two times and the ingredients. For each
 * property, the first element carrying it in document order wins, except ingredients, where every
 * match is kept. Directions come from the li items of the first element whose class is
 * "recipe-instructions". Each lookup is independent, so a page lacking one property still fills
 * the others.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using Utils = GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Epicure : EmptyProvider
    {
        public override string Host => "epicure.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The itemprop is compared exactly and case-sensitively, and the element's visible
            // text becomes the title.
            recipe.Title = (from c in recipeNode.Descendants()
                            where c.GetAttributeValue("itemprop", "") == "name"
                            select c.InnerText).FirstOrDefault();

            // Unlike the title, this comparison ignores case, so "recipeyield" also matches. The
            // yield is the element's text, not a content attribute.
            recipe.ServingSize = (from c in recipeNode.Descendants()
                                  where c.GetAttributeValue("itemprop", "")
                                      .Equals("recipeYield", StringComparison.OrdinalIgnoreCase)
                                  select c.InnerText).FirstOrDefault();

            // Durations are read from the content attribute, which in microdata holds an ISO 8601
            // value such as "PT15M". Requiring a non-empty content also guarantees that
            // Attributes["content"] exists before the indexer reads it. With no match,
            // ParseXMLDuration receives null.
            recipe.PreparationTime = Utils.ParseXMLDuration((from c in recipeNode.Descendants()
                                                             where c.GetAttributeValue("itemprop", "") == "prepTime" &&
                                                                   c.GetAttributeValue("content", "") != string.Empty
                                                             select c.Attributes["content"].Value).FirstOrDefault());

            // Cooking time follows the same content-attribute rule as preparation time.
            recipe.CookingTime = Utils.ParseXMLDuration((from c in recipeNode.Descendants()
                                                         where c.GetAttributeValue("itemprop", "") == "cookTime" &&
                                                               c.GetAttributeValue("content", "") != string.Empty
                                                         select c.Attributes["content"].Value).FirstOrDefault());

            // Every element with itemprop "ingredient" contributes, and the assignment happens
            // even when none match, in which case an empty sequence is converted.
            var ingredients = from c in recipeNode.Descendants()
                              where c.GetAttributeValue("itemprop", "") == "ingredient"
                              select c.InnerText;
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));

            // The whole class attribute is compared ignoring case, so an element carrying an extra
            // class alongside "recipe-instructions" is not found.
            var directions = (from c in recipeNode.Descendants()
                              where c.GetAttributeValue("class", "")
                                  .Equals("recipe-instructions", StringComparison.OrdinalIgnoreCase)
                              select c).FirstOrDefault();

            if (directions != null)
            {
                // Tag names are lowercased before comparison, so "LI" counts as a list item.
                var steps = from n in directions.Descendants().Where(n => n.Name.ToLower() == "li")
                            select n.InnerText;
                recipe.Directions = Utils.ConvertListToNumberedLines(steps.Select(s => Utils.CleanWhiteSpace(s)),
                    AddDirectionLineNumbers);
            }

            // Synchronous work, so a completed task is returned.
            return Task.FromResult(true);
        }
    }
}
