/*
 * Pulls a recipe out of HTML marked up with hRecipe microformat class names. The first element
 * whose class list contains hrecipe becomes the root and is stored in the inherited recipeNode
 * field. Every later lookup searches only that root's descendants, filling title, yield, times,
 * ingredients, directions and photo on the passed Recipe in turn, with fallbacks for total time,
 * directions and photo. It returns false without touching the recipe when no root exists, and true
 * otherwise, even if nothing else was found.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    using Common = GarnoLio.Core.Common;

    public class Microformat : RecipeImporterProviderBase
    {
        public override async Task<bool> BaseParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Class attributes are split on single spaces and matched as whole tokens, so
            // hrecipe-card does not count. hrecipe and the time classes are lowercased first,
            // while fn, yield, ingredient, instruction and photo must match case exactly.
            recipeNode = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").ToLower().Split(' ').Contains("hrecipe")).FirstOrDefault();
            if (recipeNode != null)
            {
                // title
                recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("fn"))
                                .Select(d => d.InnerText).FirstOrDefault();
                // yield
                recipe.ServingSize = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("yield"))
                                .Select(d => d.InnerText).FirstOrDefault();

                // preprationtime
                var preptimenode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").ToLower().Split(' ').Contains("preptime")).FirstOrDefault();
                if (preptimenode != null)
                {
                    // The duration is the title attribute of a nested element whose whole class
                    // attribute is exactly value-title. A preptime element without one leaves
                    // PreparationTime unchanged.
                    var preptime = preptimenode.Descendants().Where(c => c.GetAttributeValue("class", "") == "value-title").FirstOrDefault();
                    if (preptime != null)
                    {
                        recipe.PreparationTime = Common.Utils.ParseXMLDuration(preptime.GetAttributeValue("title", ""));
                    }
                }

                // cookingtime
                var cooktimenode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").ToLower().Split(' ').Contains("cooktime")).FirstOrDefault();
                if (cooktimenode != null)
                {
                    var cooktime = cooktimenode.Descendants().Where(c => c.GetAttributeValue("class", "") == "value-title").FirstOrDefault();
                    if (cooktime != null)
                    {
                        recipe.CookingTime = Common.Utils.ParseXMLDuration(cooktime.GetAttributeValue("title", ""));
                    }
                }
                // check if there is a total time specified
                if (cooktimenode == null)
                {
                    // This runs only when no cooktime element exists at all, so a cooktime element
                    // lacking a value-title child skips it too. The class may be either duration
                    // or totaltime.
                    var totaltimenode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").ToLower().Split(' ').Contains("duration") || c.GetAttributeValue("class", "").ToLower().Split(' ').Contains("totaltime")).FirstOrDefault();
                    if (totaltimenode != null)
                    {
                        var totaltime = totaltimenode.Descendants().Where(c => c.GetAttributeValue("class", "") == "value-title").FirstOrDefault();
                        if (totaltime != null)
                        {
                            int totalcooktime = Common.Utils.ParseXMLDuration(totaltime.GetAttributeValue("title", ""));
                            // Cooking time is derived as total minus prep, so a total of 60 with
                            // prep 15 gives 45. If the total is not larger than prep, CookingTime
                            // keeps whatever value it had.
                            if (totalcooktime > recipe.PreparationTime)
                            {
                                recipe.CookingTime = totalcooktime - recipe.PreparationTime;
                            }
                        }
                    }
                }

                // ingredients
                var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredient"))
                                .Select(n => n.InnerText);
                // Each ingredient element's text is whitespace-cleaned and becomes one line.
                // Elements carrying only the plural token ingredients are not matched.
                recipe.Ingredients = Common.Utils.ConvertListToSeparateLines(ingredients.Select(s => Common.Utils.CleanWhiteSpace(s)));

                // directions
                var instructions = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("instruction"))
                                .Select(n => n.InnerText);
                recipe.Directions = Common.Utils.ConvertListToNumberedLines(instructions.Select(s => Common.Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);

                // google directions mixed different types of div
                if (string.IsNullOrEmpty((recipe.Directions)))
                {
                    // This fallback runs when the instruction tokens gave nothing. It matches
                    // itemprop recipeInstructions or instructions, or the class token
                    // instructions, then splits each element's text on \n and \r and drops blank
                    // pieces, so one text block becomes one direction per line.
                    var directions = recipeNode.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeInstructions" || c.GetAttributeValue("itemprop", "") == "instructions" || c.GetAttributeValue("class", "").Split(' ').Contains("instructions"))
                                                             .Select(n => n.InnerText)
                                                             .SelectMany(all => all.Split('\n', '\r').Select(d => Common.Utils.CleanWhiteSpace(d)).Where(s => !String.IsNullOrWhiteSpace(s)).Select(s => s), (all, direction) => direction);
                    recipe.Directions = Common.Utils.ConvertListToNumberedLines(directions, AddDirectionLineNumbers);
                }

                // photo seems to be in more than one place
                string photo = recipeNode.Descendants("img").Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("photo"))
                                .Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();
                // An img tagged photo but lacking src yields an empty string, not null, so this
                // container search runs only when no such img exists.
                if (photo == null)
                {
                    var photocontainer = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("photo")).FirstOrDefault();
                    if (photocontainer != null)
                    {
                        photo = photocontainer.Descendants("img").Select(n => n.GetAttributeValue("src", "")).FirstOrDefault();
                    }
                }
                if (photo != null)
                {
                    await LoadImage(uri, recipe, loadImage, photo);
                }
                // Open Graph as fallback
                if (recipe.Photo == null)
                {
                    // The whole document's Open Graph image is tried whenever recipe.Photo is
                    // still null at this point.
                    await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
                }

                return true;
            }
            return false;
        }
    }
}
