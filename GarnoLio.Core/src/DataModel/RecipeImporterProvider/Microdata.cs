/*
 * Fills a Recipe from an HTML page marked up with microdata. BaseParse finds the first element
 * whose itemtype matches one of four Recipe type spellings and returns false if there is none.
 * Otherwise it reads each field from that element's descendants. Each field goes through a chain
 * of fallbacks: inner text, then a content or datetime attribute, then other property names or
 * plain class and id markers. A later step runs only if the earlier result is empty or zero. Two
 * private helpers handle the attribute and nutrition lookups, and image loading is awaited last,
 * before the method returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Microdata : RecipeImporterProviderBase
    {
        public override string Host
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Returns false only when no Recipe element exists. Otherwise it writes into the passed
        /// recipe and returns true even if most fields stayed empty. loadImage is only forwarded to
        /// the image loaders.
        /// </summary>
        public override async Task<bool> BaseParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The itemtype match ignores case but must otherwise equal one of the four strings
            // exactly, so a trailing slash or extra whitespace fails to match. Only the first
            // match in document order is used, so later recipes on the page are ignored.
            HtmlNode recipeNode = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("itemtype", "").Equals("http://schema.org/Recipe", StringComparison.OrdinalIgnoreCase)
                         || c.GetAttributeValue("itemtype", "").Equals("https://schema.org/Recipe", StringComparison.OrdinalIgnoreCase)
                         || c.GetAttributeValue("itemtype", "").Equals("http://www.schema.org/Recipe", StringComparison.OrdinalIgnoreCase)
                         || c.GetAttributeValue("itemtype", "").Equals("http://data-vocabulary.org/Recipe", StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();

            if (recipeNode == null)
            {
                return false;
            }

            // Title prefers the inner text of the first "name" property. The content attribute is
            // read only if that text is null or empty, and itemprop matching here is
            // case-sensitive.
            recipe.Title = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("itemprop", "") == "name")
                .Select(d => d.InnerText)
                .FirstOrDefault();
            if (string.IsNullOrEmpty(recipe.Title))
            {
                recipe.Title = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("itemprop", "") == "name" && c.GetAttributeValue("content", "") != string.Empty)
                    .Select(d => d.Attributes["content"].Value)
                    .FirstOrDefault();
            }

            // Serving size tries three sources in order: recipeYield inner text
            // (case-insensitive), then the "yield" property's inner text, then a non-empty content
            // attribute on recipeYield.
            recipe.ServingSize = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("itemprop", "").Equals("recipeYield", StringComparison.OrdinalIgnoreCase))
                .Select(n => n.InnerText)
                .FirstOrDefault();
            if (string.IsNullOrEmpty(recipe.ServingSize))
            {
                recipe.ServingSize = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("itemprop", "") == "yield")
                    .Select(n => n.InnerText)
                    .FirstOrDefault();
            }
            if (string.IsNullOrEmpty(recipe.ServingSize))
            {
                recipe.ServingSize = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("itemprop", "").Equals("recipeYield", StringComparison.OrdinalIgnoreCase) && c.GetAttributeValue("content", "") != string.Empty)
                    .Select(d => d.Attributes["content"].Value)
                    .FirstOrDefault();
            }

            // Each time prefers the content attribute and falls back to datetime. A result of 0
            // counts as "not found", so a duration that really parses to zero also triggers the
            // fallback.
            recipe.PreparationTime = Utils.ParseXMLDuration(GetAttributeOfItemProp(recipeNode, "prepTime", "content"));
            if (recipe.PreparationTime == 0)
            {
                recipe.PreparationTime = Utils.ParseXMLDuration(GetAttributeOfItemProp(recipeNode, "prepTime", "datetime"));
            }

            recipe.CookingTime = Utils.ParseXMLDuration(GetAttributeOfItemProp(recipeNode, "cookTime", "content"));
            if (recipe.CookingTime == 0)
            {
                recipe.CookingTime = Utils.ParseXMLDuration(GetAttributeOfItemProp(recipeNode, "cookTime", "datetime"));
            }

            // With no cook time given, it is derived as total time minus preparation time. For
            // example, total 45 and prep 15 give cook 30. Total 10 with prep 15 leaves cook at 0,
            // because only a total strictly greater than prep is used.
            if (recipe.CookingTime == 0)
            {
                int totalTime = Utils.ParseXMLDuration(GetAttributeOfItemProp(recipeNode, "totalTime", "content"));
                if (totalTime == 0)
                {
                    totalTime = Utils.ParseXMLDuration(GetAttributeOfItemProp(recipeNode, "totalTime", "datetime"));
                }
                if (totalTime > recipe.PreparationTime)
                {
                    recipe.CookingTime = totalTime - recipe.PreparationTime;
                }
            }

            // Last resort for cook time: the first element whose class is "duration"
            // (case-insensitive), then inside it an element whose class is exactly "value-title",
            // whose title attribute holds the duration. The same subtraction rule as above
            // applies.
            if (recipe.CookingTime == 0)
            {
                HtmlNode durationNode = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("class", "").ToLower() == "duration")
                    .FirstOrDefault();
                if (durationNode != null)
                {
                    HtmlNode valueTitleNode = durationNode.Descendants()
                        .Where(c => c.GetAttributeValue("class", "") == "value-title")
                        .FirstOrDefault();
                    if (valueTitleNode != null)
                    {
                        int totalTime = Utils.ParseXMLDuration(valueTitleNode.GetAttributeValue("title", ""));
                        if (totalTime > recipe.PreparationTime)
                        {
                            recipe.CookingTime = totalTime - recipe.PreparationTime;
                        }
                    }
                }
            }

            // Elements with the RecipeIngredientHeader class go into the same list as the
            // ingredients, in document order, so headings sit between their items. Later sources
            // are tried only while the result is null or empty.
            IEnumerable<string> ingredientLines = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("itemprop", "") == "ingredients" || c.GetAttributeValue("class", "") == "RecipeIngredientHeader")
                .Select(all => Utils.CleanWhiteSpace(all.InnerText));
            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredientLines);

            if (string.IsNullOrEmpty(recipe.Ingredients))
            {
                IEnumerable<string> ingredients = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("itemprop", "") == "ingredient")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }
            if (string.IsNullOrEmpty(recipe.Ingredients))
            {
                IEnumerable<string> ingredients = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("itemprop", "") == "recipeIngredient")
                    .Select(n => n.InnerText);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }
            // Final fallback takes every li at any depth under the first element with id
            // "ingredients".
            if (string.IsNullOrEmpty(recipe.Ingredients))
            {
                HtmlNode ingredientsNode = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("id", "") == "ingredients")
                    .FirstOrDefault();
                if (ingredientsNode != null)
                {
                    IEnumerable<string> ingredients = ingredientsNode.Descendants()
                        .Where(n => n.Name.ToLower() == "li")
                        .Select(n => n.InnerText);
                    recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
                }
            }

            // The instruction container is found by itemprop recipeInstructions or id
            // "instructions", both case-insensitive. Only its li and h4 descendants become
            // numbered lines. If it has none and Directions stays empty, the text fallback below
            // runs.
            HtmlNode instructionsNode = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("itemprop", "").Equals("recipeInstructions", StringComparison.OrdinalIgnoreCase)
                         || c.GetAttributeValue("id", "").Equals("instructions", StringComparison.OrdinalIgnoreCase))
                .FirstOrDefault();
            if (instructionsNode != null)
            {
                IEnumerable<string> directions = instructionsNode.Descendants()
                    .Where(n => n.Name.ToLower() == "li" || n.Name.ToLower() == "h4")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }
            // The fallback collects the inner text of every instructions element and splits each
            // on CR and LF. It cleans each piece and drops blank ones, so a CRLF pair's empty
            // middle piece is removed rather than becoming an empty step.
            if (string.IsNullOrEmpty(recipe.Directions))
            {
                IEnumerable<string> directions = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("itemprop", "").Equals("recipeInstructions", StringComparison.OrdinalIgnoreCase)
                             || c.GetAttributeValue("itemprop", "") == "instructions")
                    .Select(n => n.InnerText)
                    .SelectMany(all => all.Split(new char[] { '\n', '\r' })
                        .Select(d => Utils.CleanWhiteSpace(d))
                        .Where(s => !string.IsNullOrWhiteSpace(s)));
                recipe.Directions = Utils.ConvertListToNumberedLines(directions, AddDirectionLineNumbers);
            }

            // The nutrition serving size reverses the order used above: the content attribute is
            // read first, and inner text only if no element has one.
            recipe.NutServingSize = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("itemprop", "").Equals("servingSize", StringComparison.OrdinalIgnoreCase) && c.GetAttributeValue("content", "") != string.Empty)
                .Select(d => d.Attributes["content"].Value)
                .FirstOrDefault();
            if (string.IsNullOrEmpty(recipe.NutServingSize))
            {
                recipe.NutServingSize = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("itemprop", "").Equals("servingSize", StringComparison.OrdinalIgnoreCase))
                    .Select(n => n.InnerText)
                    .FirstOrDefault();
            }

            // Each nutrient is looked up independently through GetNutritionValue, so a missing one
            // does not affect the others.
            recipe.NutCalories = GetNutritionValue(recipeNode, "calories");
            recipe.NutTotalFat = GetNutritionValue(recipeNode, "fatContent");
            recipe.NutSaturatedFat = GetNutritionValue(recipeNode, "saturatedFatContent");
            recipe.NutCholesterol = GetNutritionValue(recipeNode, "cholesterolContent");
            recipe.NutSodium = GetNutritionValue(recipeNode, "sodiumContent");
            recipe.NutTotalCarbohydrate = GetNutritionValue(recipeNode, "carbohydrateContent");
            recipe.NutDietaryFiber = GetNutritionValue(recipeNode, "fiberContent");
            recipe.NutSugars = GetNutritionValue(recipeNode, "sugarContent");
            recipe.NutProtein = GetNutritionValue(recipeNode, "proteinContent");

            // Image source order: src of an img inside the recipe, then content of a meta inside
            // the recipe, then content of any meta on the whole page. Only img and meta tags are
            // checked, and the itemprop may be "image" or "photo".
            string imageUrl = recipeNode.Descendants("img")
                .Where(c => c.GetAttributeValue("itemprop", "") == "image" || c.GetAttributeValue("itemprop", "") == "photo")
                .Select(n => n.GetAttributeValue("src", ""))
                .FirstOrDefault();
            if (string.IsNullOrEmpty(imageUrl))
            {
                imageUrl = recipeNode.Descendants("meta")
                    .Where(c => c.GetAttributeValue("itemprop", "") == "image" || c.GetAttributeValue("itemprop", "") == "photo")
                    .Select(n => n.GetAttributeValue("content", ""))
                    .FirstOrDefault();
            }
            if (string.IsNullOrEmpty(imageUrl))
            {
                imageUrl = htmlDoc.DocumentNode.Descendants("meta")
                    .Where(c => c.GetAttributeValue("itemprop", "") == "image" || c.GetAttributeValue("itemprop", "") == "photo")
                    .Select(n => n.GetAttributeValue("content", ""))
                    .FirstOrDefault();
            }
            // LoadImage receives the page uri alongside the raw URL string. The Open Graph lookup
            // runs whenever recipe.Photo is still null afterwards, which covers both a missing URL
            // and a load that set no photo.
            if (!string.IsNullOrEmpty(imageUrl))
            {
                await LoadImage(uri, recipe, loadImage, imageUrl);
            }
            if (recipe.Photo == null)
            {
                await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
            }

            return true;
        }

        /// <summary>
        /// Returns the named attribute of the first element whose itemprop equals itemPropName
        /// exactly (case-sensitive) and whose attribute is non-empty, or null when none qualifies.
        /// Elements with the property but an empty attribute are skipped, so a later match can
        /// still be used.
        /// </summary>
        private static string GetAttributeOfItemProp(HtmlNode recipeNode, string itemPropName, string attributeName)
        {
            return recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("itemprop", "") == itemPropName && c.GetAttributeValue(attributeName, "") != string.Empty)
                .Select(d => d.Attributes[attributeName].Value)
                .FirstOrDefault();
        }

        /// <summary>
        /// Reads inner text first and the content attribute only if that is null or empty. itemprop
        /// matching ignores case. The chosen string, possibly null, is reduced by
        /// ExtractFirstDecimalFromString and then handed to NutritionFormat, which produces the
        /// nullable result.
        /// </summary>
        private double? GetNutritionValue(HtmlNode recipeNode, string itemPropName)
        {
            string value = recipeNode.Descendants()
                .Where(c => c.GetAttributeValue("itemprop", "").Equals(itemPropName, StringComparison.OrdinalIgnoreCase))
                .Select(n => n.InnerText)
                .FirstOrDefault();
            if (string.IsNullOrEmpty(value))
            {
                value = recipeNode.Descendants()
                    .Where(c => c.GetAttributeValue("itemprop", "").Equals(itemPropName, StringComparison.OrdinalIgnoreCase) && c.GetAttributeValue("content", "") != string.Empty)
                    .Select(d => d.Attributes["content"].Value)
                    .FirstOrDefault();
            }
            return NutritionFormat.NutrtionValueFromStringInvariantCulture(Utils.ExtractFirstDecimalFromString(value));
        }

        public Microdata()
        {
        }
    }
}
