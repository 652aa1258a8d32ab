/*
 * Fills a Recipe from a schema.org Recipe object embedded in the page's application/ld+json script
 * tags. BaseParse tries the matching scripts in document order and keeps the first Recipe object
 * it finds in the json field. It then maps that object's name, ingredients, instructions, yield,
 * times, nutrition and image onto the recipe. Nutrition falls back to a wp-nutrition-label block
 * in the HTML when the JSON has none, and the photo falls back to LoadOpenGraphImage.
 * GetJsonArrayHowToDirections flattens nested HowToStep and HowToSection items recursively, and
 * BaseParse returns false only when no Recipe object is found.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class SchemaOrgJson : RecipeImporterProviderBase
    {
        /// <summary>
        /// Holds the Recipe object chosen by BaseParse; it is reset to null at the start of each
        /// parse and stays set afterwards, so derived classes can read it after the base parse.
        /// </summary>
        protected JObject json;

        public override string Host => string.Empty;

        public async override Task<bool> BaseParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            recipeNode = htmlDoc.DocumentNode;
            if (recipeNode != null)
            {
                json = null;
                // Only scripts whose text contains schema.org, @type and Recipe are tried; these
                // are plain substring tests, so a script that merely mentions those words still
                // reaches the JSON parser below.
                var jtext = recipeNode.Descendants("script")
                    .Where(c => c.GetAttributeValue("type", "") == "application/ld+json"
                    && c.InnerText.Contains("schema.org")
                    && c.InnerText.Contains("@type")
                    && c.InnerText.Contains("Recipe")).Select(d => d.InnerText).ToList();
                // The loop stops at the first script that yields a Recipe object; a parse error or
                // missing property in one script drops into the empty catch, and the next script
                // is tried.
                foreach (var jsonText in jtext)
                {
                    try
                    {
                        // Some site returns tags before json
                        var jsonpart = jsonText;
                        // For example, text such as "<!-- x -->{...}" is cut at the brace; when
                        // the text already starts with { or [, start is 0 and nothing is cut, and
                        // when neither appears the parse below throws.
                        var start = jsonText.IndexOfAny(new char[] { '{', '[' });
                        if (start > 0)
                        {
                            jsonpart = jsonText.Substring(start);
                        }

                        // Check if parent is array
                        JObject joResult = null;
                        // A top-level array is searched for the first element whose @context is
                        // one of four http/https, with or without slash, spellings of schema.org
                        // and whose @type is Recipe or an array containing Recipe; with no match
                        // joResult stays null and this script yields nothing.
                        if ((JToken.Parse(jsonpart)) is JArray)
                        {
                            joResult = (JObject)JArray.Parse(jsonpart)
                                .Where(j => (j["@context"]).ToString() == "http://schema.org" || (j["@context"]).ToString() == "http://schema.org/" || (j["@context"]).ToString() == "https://schema.org" || (j["@context"]).ToString() == "https://schema.org/")
                                .Where(j => (j["@type"]).ToString() == "Recipe" || (j["@type"].Type == JTokenType.Array && (JToken.Parse((j["@type"]).ToString()))
                                .Any(t => ((t).ToString() == "Recipe")))).FirstOrDefault();
                        }
                        else
                        {
                            joResult = JObject.Parse(jsonpart);
                        }

                        if (joResult != null)
                        {
                            // Recipe inside a @graph array
                            if (((JToken)joResult).SelectToken("@graph") is JArray)
                            {
                                // Picks the first @graph entry whose @type is the string Recipe,
                                // passing over nested arrays; the checks below run afterwards, so
                                // a top-level object that is itself a Recipe replaces this choice.
                                if (((JArray)((JToken)joResult).SelectToken("@graph")).Where(j => !((JToken)j is JArray) && ((JToken)j)["@type"].ToString() == "Recipe").Any())
                                {
                                    json = (JObject)((JArray)((JToken)joResult).SelectToken("@graph")).Where(j => !((JToken)j is JArray) && ((JToken)j)["@type"].ToString() == "Recipe").FirstOrDefault();
                                }
                            }

                            // SafeJTokenString gives null for a non-string @type, so an array such
                            // as ["Recipe","NewsArticle"] fails here and is matched by the next
                            // branch instead.
                            if (SafeJTokenString(((JToken)joResult).SelectToken("@type")) == "Recipe")
                            {
                                json = joResult;
                            }
                            else if (((JToken)joResult).SelectToken("@type") is JArray && ((JToken)joResult).SelectToken("@type").Any(s => ((JToken)s).ToString() == "Recipe"))
                            {
                                json = joResult;
                            }
                            else if (((JToken)joResult).SelectToken("mainEntity") is JObject)
                            {
                                // A wrapping object may carry the recipe under mainEntity; it is
                                // used only when that object's @type is the single string Recipe.
                                if ((string)((JToken)joResult).SelectToken("mainEntity").SelectToken("@type") == "Recipe")
                                {
                                    json = (JObject)((JToken)joResult).SelectToken("mainEntity");
                                }
                            }

                            // json is set only inside this block, just before this check, so
                            // breaking here keeps the first match across all scripts.
                            if (json != null)
                            {
                                break;
                            }
                        }
                    }
                    catch
                    {
                        // Invalid Json
                    }
                }

                // From here each property is read on its own, so a missing property affects only
                // its own recipe field.
                if (json != null)
                {
                    // The explicit string cast yields null when name is absent.
                    recipe.Title = (string)((JToken)json).SelectToken("name");

                    var ingredientList = ((JToken)json).SelectToken("recipeIngredient");
                    if (ingredientList != null)
                    {
                        try
                        {
                            // Each ingredient is wrapped in a div and parsed so any markup inside
                            // it is dropped and only its text kept, then whitespace is cleaned and
                            // the items are joined one per line; any failure, such as an object
                            // item, leaves Ingredients as it was.
                            recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredientList.Select(s => (Utils.CleanWhiteSpace(HtmlNode.CreateNode($"<div>{(string)s}</div>").InnerText))));
                        }
                        catch { }
                    }

                    var instructionslist = ((JToken)json).SelectToken("recipeInstructions");
                    if (instructionslist != null)
                    {
                        // Is string
                        if ((instructionslist is JArray) && instructionslist.Count() > 0 && instructionslist[0] is JValue)
                        {
                            var ll = instructionslist.Select(s => ((string)s));
                            if (ll.Count() == 1)
                            {
                                ll = ll.First().Split(new char[] { '\n', '\r' });
                            }

                            recipe.Directions = Utils.ConvertListToNumberedLines(ll.Select(s => Utils.CleanWhiteSpace(HtmlNode.CreateNode($"<div>{s}</div>").InnerText)), AddDirectionLineNumbers);
                        }
                        else if ((instructionslist is JArray) && instructionslist.Count() > 0 && instructionslist[0] != null)
                        {
                            // Any other non-empty array, such as HowToStep or HowToSection
                            // objects, is first flattened to text lines.
                            var directions = GetJsonArrayHowToDirections(instructionslist);
                            recipe.Directions = Utils.ConvertListToNumberedLines(directions, AddDirectionLineNumbers);
                        }
                        // Instructions saved in one string
                        else if (instructionslist is JValue)
                        {
                            string instructions = (string)instructionslist;
                            if (instructions != null)
                            {
                                // String saved in Ordered list format
                                if (instructions.StartsWith("<ol"))
                                {
                                    // An ordered list held in the string is parsed, and the text
                                    // of every li element at any depth becomes one numbered line.
                                    var orderedList = HtmlNode.CreateNode($"<div>{instructions}</div>");
                                    recipe.Directions = Utils.ConvertListToNumberedLines(orderedList.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => (n.InnerText)), AddDirectionLineNumbers);
                                }
                                else
                                {
                                    // Any other single string is stored as it is, without
                                    // numbering or whitespace cleanup.
                                    recipe.Directions = instructions;
                                }
                            }
                        }
                    }

                    // recipeYield may be a string, a number or an array; a missing or object value
                    // leaves ServingSize unchanged.
                    var yieldlist = ((JToken)json).SelectToken("recipeYield");

                    // Is string
                    if (yieldlist is JValue)
                    {
                        recipe.ServingSize = (string)yieldlist;
                    }
                    else if (yieldlist is JArray)
                    {
                        if (yieldlist.Count() > 0)
                        {
                            // If there is more than 1 item, assume last one is the serving size
                            if (yieldlist.Count() > 1 && (yieldlist[yieldlist.Count() - 1]) is JValue)
                            {
                                // For example ["4", "4 servings"] gives "4 servings"; a one-item
                                // array, or one whose last item is not a plain value, falls to the
                                // first item when that is a plain value.
                                recipe.ServingSize = (yieldlist[yieldlist.Count() - 1]).ToString();
                            }
                            // Assume 1st list item is the number of servings
                            else if ((yieldlist[0]) is JValue)
                            {
                                recipe.ServingSize = (yieldlist[0]).ToString();
                            }
                        }
                    }

                    // Each time is first read with ParseXMLDuration, and ParseTime is tried only
                    // when that gives 0; a missing or non-string value reaches both parsers as
                    // null.
                    recipe.PreparationTime = Utils.ParseXMLDuration(SafeJTokenString(((JToken)json).SelectToken("prepTime")));
                    // Some sites have invalid formatting like PT0H15 instead of PT0H15M
                    if (recipe.PreparationTime == 0)
                    {
                        recipe.PreparationTime = Utils.ParseTime(SafeJTokenString(((JToken)json).SelectToken("prepTime")));
                    }

                    recipe.CookingTime = Utils.ParseXMLDuration(SafeJTokenString(((JToken)json).SelectToken("cookTime")));
                    // Some sites have invalid formatting like PT0H15 instead of PT0H15M
                    if (recipe.CookingTime == 0)
                    {
                        recipe.CookingTime = Utils.ParseTime(SafeJTokenString(((JToken)json).SelectToken("cookTime")));
                    }

                    // With no cooking time, it is derived from totalTime minus the preparation
                    // time: totalTime 60 and prepTime 15 give 45; if totalTime is not greater than
                    // the preparation time, CookingTime stays 0.
                    if (recipe.CookingTime == 0)
                    {
                        var totalTime = Utils.ParseXMLDuration(SafeJTokenString(((JToken)json).SelectToken("totalTime")));
                        if (totalTime == 0)
                        {
                            totalTime = Utils.ParseTime(SafeJTokenString(((JToken)json).SelectToken("totalTime")));
                        }

                        if (totalTime > recipe.PreparationTime)
                        {
                            recipe.CookingTime = totalTime - recipe.PreparationTime;
                        }
                    }

                    var nutritionJson = ((JToken)json).SelectToken("nutrition");
                    if (nutritionJson != null)
                    {
                        try
                        {
                            // The assignments run in order inside one try, so an exception keeps
                            // the fields already set and leaves the later ones as they were.
                            recipe.NutServingSize = (string)nutritionJson.SelectToken("servingSize");

                            // ftovalue reads the named nutrition property as a string, takes the
                            // first decimal number that ExtractFirstDecimalFromString finds in it
                            // and converts that with NutrtionValueFromStringInvariantCulture.
                            Func<string, double?> ftovalue = (c) => { return NutritionFormat.NutrtionValueFromStringInvariantCulture(Utils.ExtractFirstDecimalFromString((string)nutritionJson.SelectToken(c))); };

                            recipe.NutCalories = ftovalue("calories");
                            recipe.NutTotalFat = ftovalue("fatContent");
                            recipe.NutSaturatedFat = ftovalue("saturatedFatContent");
                            recipe.NutCholesterol = ftovalue("cholesterolContent");
                            recipe.NutSodium = ftovalue("sodiumContent");
                            recipe.NutTotalCarbohydrate = ftovalue("carbohydrateContent");
                            recipe.NutDietaryFiber = ftovalue("fiberContent");
                            recipe.NutSugars = ftovalue("sugarContent");
                            recipe.NutProtein = ftovalue("proteinContent");
                        }
                        catch { }
                    }
                    else
                    {
                        //Nutrition
                        var nutrtionLabel = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("wp-nutrition-label")).FirstOrDefault();

                        // Used only when the JSON has no nutrition object: an element whose class
                        // list contains wp-nutrition-label is scanned instead.
                        if (nutrtionLabel != null)
                        {
                            // Serving size is the text following the Servings Per Container prefix
                            // in the first descendant whose text contains that prefix.
                            recipe.NutServingSize = nutrtionLabel.Descendants().Where(n => n.InnerText.Contains("Servings Per Container "))
                                .Select(n => n.InnerText.Substring("Servings Per Container ".Length)).FirstOrDefault();

                            var nutritionItems = nutrtionLabel.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("item_row")).Select(n => n.InnerText).ToList();

                            // ftovalue returns the value from the first item_row whose text
                            // contains the label, by a plain substring test in row order, or null
                            // when no row contains it.
                            Func<string, double?> ftovalue = (c) => { return nutritionItems.Where(n => n.Contains(c)).Select(n => NutritionFormat.NutrtionValueFromStringInvariantCulture(Utils.ExtractFirstDecimalFromString(n))).FirstOrDefault(); };

                            recipe.NutCalories = ftovalue("Calories");
                            recipe.NutTotalFat = ftovalue("Total Fat");
                            recipe.NutSaturatedFat = ftovalue("Saturated Fat");
                            recipe.NutCholesterol = ftovalue("Cholesterol");
                            recipe.NutSodium = ftovalue("Sodium");
                            recipe.NutTotalCarbohydrate = ftovalue("Total Carbohydrate");
                            recipe.NutDietaryFiber = ftovalue("Dietary Fiber");
                            recipe.NutSugars = ftovalue("Sugars");
                            recipe.NutProtein = ftovalue("Protein");
                        }
                    }

                    // Load Picture (Moved to later because loading picture may fail and skip everything else)
                    string imageLink = null;
                    // image may be a URL string, an object with a url property or an array; for an
                    // array only a plain-value first item is used, so an array of image objects
                    // gives no link here.
                    var imageJson = ((JToken)json).SelectToken("image");

                    // Is string
                    if (imageJson is JValue)
                    {
                        imageLink = (string)imageJson;
                    }
                    // Is object with url
                    else if (imageJson is JObject && imageJson["url"] != null)
                    {
                        imageLink = (imageJson["url"]).ToString();
                    }
                    // Is array
                    else if ((imageJson is JArray) && imageJson.Count() > 0 && imageJson[0] is JValue)
                    {
                        imageLink = (imageJson[0]).ToString();
                    }

                    if (imageLink != null)
                    {
                        // Picture could be invalid
                        await LoadImage(uri, recipe, loadImage, imageLink);
                    }

                    // Some author put invalid images on schema.org and correct one in OpenGraph
                    if (recipe.Photo == null)
                    {
                        // still not able to load image
                        await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
                    }

                    // Returns true once a Recipe object was found, however many of its fields were
                    // absent.
                    return true;
                }

                // Not able to find schema.org json
            }

            // No recipe
            return false;
        }

        private string SafeJTokenString(JToken jtoken)
        {
            if (jtoken == null || jtoken.Type != JTokenType.String)
            {
                return null;
            }

            return (string)jtoken;
        }

        /// <summary>
        /// Virtual so derived providers can change it; a section named Dough holding one step Mix
        /// gives ["Dough", "Mix"], and each itemListElement is handled by the same method
        /// recursively.
        /// </summary>
        protected virtual List<string> GetJsonArrayHowToDirections(JToken jsonDirections)
        {
            var result = new List<string>();

            // Only the first element is inspected: if it is a non-empty array starting with an
            // object, that inner array replaces the input, so [[step, step]] reads like [step,
            // step] and any later top-level elements are ignored.
            var directions = !jsonDirections.Any() || !(jsonDirections.First() is JArray) || !((JArray)jsonDirections.First()).Any() || !(((JArray)jsonDirections.First()).First() is JObject)
                ? jsonDirections
                : (JArray)jsonDirections.First();

            foreach (JToken section in directions)
            {
                // Plain strings, items without @type, HowToStep items without text and any other
                // @type are skipped.
                if (section is JObject && section["@type"] != null)
                {
                    var type = (section["@type"]).ToString();
                    if (type == "HowToStep" && section["text"] != null)
                    {
                        result.Add((section["text"]).ToString());
                    }
                    else if (type == "HowToSection")
                    {
                        if (section["name"] != null)
                        {
                            result.Add((section["name"]).ToString());
                        }
                        // A section without itemListElement adds only its name.
                        if (section["itemListElement"] != null)
                        {
                            result.AddRange(GetJsonArrayHowToDirections(section["itemListElement"]));
                        }
                    }
                }
            }

            return result;
        }
    }
}
