/*
 * Fills a recipe from a chelsea.co.nz page by matching HTML class names. Title, servings and the
 * two times come from single elements, ingredients and method come from paragraphs under their
 * section headings, and the picture comes from an image holder anywhere in the page. Each field is
 * read on its own, so a missing element affects only that field. The image load is the only
 * awaited step.
 */
using HtmlAgilityPack;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.Common;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Chelsea : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "chelsea.co.nz";
            }
        }

        public override async Task CustomParse(
            System.Uri uri,
            HtmlDocument htmlDoc,
            Core.DataModel.Recipe recipe,
            bool loadImage
            )
        {
            // The class test compares the whole attribute, so an element carrying "recipe-title"
            // plus another class is not matched.
            recipe.Title = recipeNode
                .Descendants()
                .Where(c => c.GetAttributeValue("class", "") == "recipe-title")
                .Select(d => d.InnerText)
                .FirstOrDefault();

            recipe.ServingSize = recipeNode
                .Descendants()
                .Where(c => c.GetAttributeValue("class", "") == "serve")
                .Select(d => Utils.CleanWhiteSpace(d.InnerText))
                .FirstOrDefault();

            recipe.PreparationTime = Utils.ParseTime(recipeNode
                .Descendants()
                .Where(c => c.GetAttributeValue("class", "") == "ptime")
                .Select(d => d.InnerText)
                .FirstOrDefault());

            recipe.CookingTime = Utils.ParseTime(recipeNode
                .Descendants()
                .Where(c => c.GetAttributeValue("class", "") == "ctime")
                .Select(d => d.InnerText)
                .FirstOrDefault());

            // The heading's text must be exactly "Ingredients". Its parent is taken as the section
            // so that the paragraphs beside the heading are reached.
            var ingredientsNode = recipeNode
                .Descendants()
                .Where(c => c.GetAttributeValue("class", "") == "title" && c.InnerText == "Ingredients")
                .FirstOrDefault()?.ParentNode;
            if (ingredientsNode != null)
            {
                // Lines are split on the literal "<br>" in the raw HTML, and only strong and span
                // tags are removed; for example, "<strong>200g</strong> butter<br>1 egg" gives
                // "200g butter" and "1 egg".
                var ingredients = ingredientsNode
                    .Descendants("p")
                    .SelectMany(d => d.InnerHtml.Split(new[] { "<br>" }, System.StringSplitOptions.None))
                    .Select(s => s.Replace("<strong>", "").Replace("</strong>", "").Replace("<span>", "").Replace("</span>", ""));
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients
                    .Select(s => Utils.CleanWhiteSpace(s)));
            }

            var directionsNode = recipeNode
                .Descendants()
                .Where(c => c.GetAttributeValue("class", "") == "title" && c.InnerText == "Method")
                .FirstOrDefault()?.ParentNode;
            if (directionsNode != null)
            {
                var directions = directionsNode
                    .Descendants("p")
                    .SelectMany(d => d.InnerHtml.Split(new[] { "<br>" }, System.StringSplitOptions.None))
                    .Select(s => s.Replace("<strong>", "").Replace("</strong>", "").Replace("<span>", "").Replace("</span>", ""));
                recipe.Directions = Utils.ConvertListToNumberedLines(directions
                    .Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }

            // The search starts at the document root rather than recipeNode, and the image address
            // is read from data-src.
            var imageHolderNode = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("class", "") == "img-holder")
                .FirstOrDefault();
            var imageUrl = imageHolderNode?
                .Descendants("img")
                .Select(n => n.GetAttributeValue("data-src", ""))
                .FirstOrDefault();
            // imageUrl is null only when there is no holder or no img inside it; an img without
            // data-src yields an empty string, which still reaches LoadImage.
            if (imageUrl != null)
                await LoadImage(uri, recipe, loadImage, imageUrl);
        }
    }
}
