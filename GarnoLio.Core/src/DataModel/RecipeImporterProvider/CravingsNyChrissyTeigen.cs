/*
 * Fills a recipe's title, ingredients and directions from a cravingsbychrissyteigen.com page by
 * searching the descendants of recipeNode. Ingredients and directions are each left unchanged when
 * their container isn't found, and the method returns an already-completed task.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class CravingsNyChrissyTeigen : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "cravingsbychrissyteigen.com";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The first h1 under recipeNode becomes the title, or null when there is none.
            recipe.Title = recipeNode.Descendants("h1")
                .Select(d => d.InnerText).FirstOrDefault();

            // Class tokens are compared whole, so class="list ingredients" matches but
            // class="ingredients-list" does not.
            var ingredientsContainer = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients"))
                .FirstOrDefault();

            if (ingredientsContainer != null)
            {
                var ingredients = ingredientsContainer.Descendants("li")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            // directions sit under a 'Directions' h2, its parent holds the steps
            var directionsContainer = recipeNode.Descendants("h2")
                .Where(c => c.InnerText == "Directions").FirstOrDefault()?.ParentNode;

            // A step element without any p contributes null to the sequence.
            if (directionsContainer != null)
            {
                // take the first paragraph of each step
                var directions = directionsContainer.Descendants()
                    .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("step"))
                    .Select(n => n.Descendants("p").FirstOrDefault()?.InnerText);

                recipe.Directions = Utils.ConvertListToNumberedLines(
                    directions.Select(s => Utils.CleanWhiteSpace(s)), this.AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
