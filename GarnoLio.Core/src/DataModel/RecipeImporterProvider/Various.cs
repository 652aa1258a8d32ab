/*
 * Holds three importers, for ottolenghi.co.uk, thebuddhistchef.com and thecookingfoodie.com, that
 * each fill a Recipe from the page's HTML. Each one finds a container by a whole class or id token
 * and takes its list-like children as ingredients or steps. Each entry's whitespace is cleaned
 * with Utils.CleanWhiteSpace, and the entries are joined with ConvertListToSeparateLines or
 * ConvertListToNumberedLines, numbered per AddDirectionLineNumbers. A field stays unchanged when
 * its container is absent. Only Ottolenghi is async, since it may await LoadImage; the others
 * return already-completed tasks.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Ottolenghi : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "ottolenghi.co.uk";
            }
        }

        /// <summary>
        /// Title, serving size and ingredients come from recipeNode, while directions and the image
        /// are searched across the whole document.
        /// </summary>
        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("post-header"))
                .Select(d => d.InnerText).FirstOrDefault();

            // ServingSize takes the element's raw InnerText with no whitespace cleanup, and
            // becomes null when no serve-size element exists.
            recipe.ServingSize = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("serve-size"))
                .Select(d => d.InnerText).FirstOrDefault();

            // ingredients
            var ingredientsContainer = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("cooking-ingredients"))
                .FirstOrDefault();

            if (ingredientsContainer != null)
            {
                var ingredients = ingredientsContainer.Descendants("li")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            // directions
            var directionsContainer = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("method"))
                .FirstOrDefault();

            if (directionsContainer != null)
            {
                var directions = directionsContainer.Descendants("li")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(
                    directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // image
            var imageContainer = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("post-img"))
                .FirstOrDefault();
            // src is null when there is no post-img element or it holds no img; an img without a
            // src attribute yields "" instead, which is not null and still reaches LoadImage.
            var src = imageContainer?.Descendants("img")
                .Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();

            if (src != null)
            {
                // Awaiting here means the task returned by CustomParse completes only after the
                // image step has finished.
                await LoadImage(uri, recipe, loadImage, src);
            }
        }
    }

    public class TheBuddhistChef : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "thebuddhistchef.com";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The title is the first h2 inside the first hs-recipe element; if no hs-recipe
            // element exists, the null-conditional ends the chain and Title becomes null.
            recipe.Title = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("hs-recipe"))
                .FirstOrDefault()?
                .Descendants("h2")
                .Select(d => d.InnerText).FirstOrDefault();

            // ingredients
            var ingredientsContainer = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("entry-ingredient"))
                    .FirstOrDefault();

            if (ingredientsContainer != null)
            {
                // Every td in the ingredient container becomes its own line, so a row with two
                // cells, such as an amount and a name, yields two lines.
                var ingredients = ingredientsContainer.Descendants("td")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            // directions
            var directionsContainer = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("entry-instruction"))
                    .FirstOrDefault();

            if (directionsContainer != null)
            {
                // Each dd element is one step, and any dt siblings are skipped.
                var directions = directionsContainer.Descendants("dd")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(
                    directions.Select(s => Utils.CleanWhiteSpace(s)), this.AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }

    public class TheCookingFoodie : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "thecookingfoodie.com";
            }
        }

        /// <summary>
        /// Containers are found by id rather than class, with the id split on spaces like a class,
        /// so id="ingredientsCon" matches but id="ingredientsContainer" does not.
        /// </summary>
        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipe.Title = recipeNode.Descendants("h1")
                .Select(d => d.InnerText).FirstOrDefault();

            // ingredients
            var ingredientsContainer = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("id", "").Split(' ').Contains("ingredientsCon"))
                    .FirstOrDefault();

            if (ingredientsContainer != null)
            {
                var ingredients = ingredientsContainer.Descendants("li")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            // directions
            var directionsContainer = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("id", "").Split(' ').Contains("DIRECTIONS-container"))
                    .FirstOrDefault();

            if (directionsContainer != null)
            {
                // Every p in the directions container is a step, including any empty paragraph.
                var directions = directionsContainer.Descendants("p")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(
                    directions.Select(s => Utils.CleanWhiteSpace(s)), this.AddDirectionLineNumbers);
            }

            return Task.FromResult(true);
        }
    }
}
