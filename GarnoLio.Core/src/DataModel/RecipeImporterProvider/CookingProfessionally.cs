/*
 * Reads a recipe from script data embedded in the page. CustomParse first looks for a JSON script
 * and copies fields from props.pageProps.fetchedRecipe; without one it falls back to
 * CustomParseOld. That path cuts an object literal, a function's parameter names and the call's
 * arguments out of a script. It then rewrites the literal into JSON by replacing each bare
 * parameter name with its quoted argument, and reads recipe.attributes. Both paths pass an image
 * URL to LoadImage when one is found.
 */
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    // https://cookingprofessionally.com/
    public class CookingProfessionally : EmptyProvider
    {
        public override string Host => "cookingprofessionally.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Only the first application/json script whose text mentions title, ingredients and
            // directions is used; these are substring checks, so the words may appear anywhere in
            // the text.
            var jsonText = recipeNode.Descendants("script").Where(c => c.GetAttributeValue("type", "") == "application/json" && c.InnerText.Contains("title") && c.InnerText.Contains("ingredients") && c.InnerText.Contains("directions")).Select(d => d.InnerText).FirstOrDefault();

            if (!string.IsNullOrEmpty(jsonText))
            {
                var jsonObj = JObject.Parse(jsonText);
                JToken recipeToken = jsonObj.SelectToken("props.pageProps.fetchedRecipe");

                recipe.Title = (string)recipeToken.SelectToken("title");
                recipe.CookingTime = Utils.ParseTime((string)recipeToken.SelectToken("time"));
                recipe.ServingSize = (string)recipeToken.SelectToken("yield");
                // Ingredients and directions are arrays of objects; each item's value field
                // becomes one line, and directions are then numbered through
                // ConvertListToNumberedLines with AddDirectionLineNumbers.
                recipe.Ingredients = Utils.ConvertListToSeparateLines(((JToken)recipeToken.SelectToken("ingredients")).Select(i => (((JToken)i).SelectToken("value")).ToString()));
                recipe.Directions = Utils.ConvertListToNumberedLines(((JToken)recipeToken.SelectToken("directions")).Select(i => (((JToken)i).SelectToken("value")).ToString()), AddDirectionLineNumbers);

                // An absent or empty image.url skips LoadImage.
                string imageUrl = (string)recipeToken.SelectToken("image.url");
                if (!string.IsNullOrEmpty(imageUrl))
                {
                    await LoadImage(uri, recipe, loadImage, imageUrl);
                }
            }
            else
            {
                await CustomParseOld(uri, htmlDoc, recipe, loadImage);
            }
        }

        /// <summary>
        /// Works on the first script whose text contains recipe:, data: and fetch:; with no such
        /// script nothing on the recipe is set.
        /// </summary>
        public async Task CustomParseOld(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            var json = recipeNode.Descendants("script").Where(n => n.InnerText.Contains("recipe:") && n.InnerText.Contains("data:") && n.InnerText.Contains("fetch:")).FirstOrDefault();
            if (json?.InnerText != null)
            {
                var findstr1 = "data:";
                var findstr2 = "fetch:";
                int start = json.InnerText.IndexOf(findstr1);
                int end = json.InnerText.LastIndexOf(findstr2);
                // Starts one character past data: and ends two characters before the last fetch:,
                // so for data:[{X}],fetch: the start is 0, the end 11, and Substring(6, 3) gives
                // {X}.
                string substring1 = json.InnerText.Substring(start + findstr1.Length + 1, end - start - findstr2.Length - 2);

                findstr1 = "recipe:";
                findstr2 = "footerRecipes:";
                if (substring1.Contains(findstr1) && substring1.Contains(findstr2))
                {
                    // Keeps the text from recipe: through the last } before footerRecipes: and
                    // wraps it in braces, so {recipe:{a:b},footerRecipes:c} becomes
                    // {recipe:{a:b}}.
                    int pos2 = substring1.Substring(0, substring1.IndexOf(findstr2)).LastIndexOf('}');
                    substring1 = "{" + substring1.Substring(substring1.IndexOf(findstr1), pos2 - substring1.IndexOf(findstr1) + 1) + "}";
                }

                // Parameter names of the first function( in the script, split on commas; a name's
                // position is used below to find its argument.
                start = json.InnerText.IndexOf("function(") + "function(".Length;
                end = json.InnerText.IndexOf(")", start);
                List<string> vars = json.InnerText.Substring(start, end - start).Split(',').ToList<string>();

                var findstr3 = "}}(";
                var findstr4 = "));";
                // The arguments are the text between the last }}( and the last ));.
                start = json.InnerText.LastIndexOf(findstr3) + findstr3.Length;
                end = json.InnerText.LastIndexOf(findstr4);
                var substring2 = json.InnerText.Substring(start, end - start);
                var values = new List<string>();
                var builder = new StringBuilder();
                var inQuote = false;
                // Splits the arguments on commas outside double quotes and drops the quote
                // characters, so "a,b",2,null gives a,b then 2 then null.
                foreach (var ch in substring2)
                {
                    if (ch == '"')
                    {
                        inQuote = !inQuote;
                    }
                    else if (ch == ',')
                    {
                        if (!inQuote)
                        {
                            values.Add(builder.ToString());
                            builder.Clear();
                        }
                        else
                        {
                            builder.Append(ch);
                        }
                    }
                    else
                    {
                        builder.Append(ch);
                    }
                }

                // The final argument has no trailing comma, so it is added after the loop.
                values.Add(builder.ToString());

                StringBuilder substring = new StringBuilder();
                bool isMatch = false;
                string varname = string.Empty;

                // The stack tracks nesting. None sits at the bottom, InPropertyList is pushed for
                // each {, InArray for each [ and InQuotes inside a string; the top is peeked once
                // per character before that character changes it.
                var states = new Stack<JsonState>();
                states.Push(JsonState.None);

                foreach (var ch in substring1)
                {
                    var expectedState = states.Peek();
                    if (expectedState == JsonState.InQuotes)
                    {
                        substring.Append(ch);
                        if (ch == '"')
                        {
                            states.Pop();
                        }
                    }
                    else if (ch == '"')
                    {
                        substring.Append(ch);
                        states.Push(JsonState.InQuotes);
                    }
                    else
                    {
                        // After a colon, an opening [ or a comma inside an array, a run of
                        // identifier characters is collected instead of copied. Digits only count
                        // after the first character, so numbers are copied unchanged.
                        if (isMatch && (string.IsNullOrEmpty(varname) && IsVariableChar(ch) || !string.IsNullOrEmpty(varname) && IsVariableMiddleChar(ch)))
                        {
                            varname = varname + ch.ToString();
                            continue;
                        }

                        // When the identifier ends, it is replaced by the quoted argument at its
                        // name's position in vars. A name not in vars, a word such as null
                        // included, becomes an empty string. With vars a,b and values x,2,
                        // {recipe:{title:a,tags:[b,a]}} becomes
                        // {recipe:{title:"x",tags:["2","x"]}}.
                        if (isMatch && !string.IsNullOrEmpty(varname))
                        {
                            int index = vars.IndexOf(varname);
                            string value = index >= 0 && index < values.Count ? values[index] : string.Empty;
                            substring.Append("\"" + value + "\"");
                        }

                        isMatch = false;

                        if (ch == '{')
                        {
                            substring.Append(ch);
                            states.Push(JsonState.InPropertyList);
                        }
                        else if (ch == '}')
                        {
                            substring.Append(ch);
                            states.Pop();
                        }
                        else if (ch == ',')
                        {
                            substring.Append(ch);
                            // Only commas inside arrays begin a new value; in an object the next
                            // token is a property name, which is copied unchanged.
                            if (expectedState == JsonState.InArray)
                            {
                                isMatch = true;
                                varname = string.Empty;
                            }
                        }
                        else if (ch == ':')
                        {
                            substring.Append(ch);
                            isMatch = true;
                            varname = string.Empty;
                        }
                        else if (ch == '[')
                        {
                            substring.Append(ch);
                            isMatch = true;
                            varname = string.Empty;
                            states.Push(JsonState.InArray);
                        }
                        else if (ch == ']')
                        {
                            substring.Append(ch);
                            states.Pop();
                        }
                        else
                        {
                            substring.Append(ch);
                        }
                    }
                }

                var jsonObj = JObject.Parse(substring.ToString());
                var attributes = ((JToken)jsonObj.SelectToken("recipe")).SelectToken("attributes");

                // The og:title meta content is the default title, replaced when attributes.title
                // is a plain value.
                recipe.Title = recipeNode.Descendants("meta").Where(c => c.GetAttributeValue("data-hid", "") == "og:title").Select(n => n.GetAttributeValue("content", "")).FirstOrDefault();

                var title2 = attributes.SelectToken("title");
                if (title2 is JValue)
                {
                    recipe.Title = (string)title2;
                }

                var ingredients = attributes.SelectToken("ingredients");
                if (ingredients != null)
                {
                    // Entries may hold HTML markup; wrapping each in a div and taking InnerText
                    // keeps only its text.
                    recipe.Ingredients = Utils.ConvertListToSeparateLines(((JToken)ingredients).Select(s => Utils.CleanWhiteSpace(HtmlNode.CreateNode("<div>" + (string)s + "</div>").InnerText)));
                }

                var directions = attributes.SelectToken("directions");
                if (directions != null)
                {
                    recipe.Directions = Utils.ConvertListToNumberedLines(((JToken)directions).Select(s => (string)s).Select(s => Utils.CleanWhiteSpace(HtmlNode.CreateNode("<div>" + s + "</div>").InnerText)), AddDirectionLineNumbers);
                }

                var yield = attributes.SelectToken("yield");
                if (yield is JValue)
                {
                    recipe.ServingSize = (string)yield;
                }

                recipe.CookingTime = Utils.ParseTime((string)attributes.SelectToken("time"));

                // The image URL comes from the og:image meta tag, not from the parsed data.
                var imageUrl = recipeNode.Descendants("meta").Where(c => c.GetAttributeValue("data-hid", "") == "og:image").Select(n => n.GetAttributeValue("content", "")).FirstOrDefault();
                if (!string.IsNullOrEmpty(imageUrl))
                {
                    await LoadImage(uri, recipe, loadImage, imageUrl);
                }
            }
        }

        /// <summary>
        /// States kept on the nesting stack in CustomParseOld.
        /// </summary>
        enum JsonState
        {
            None,
            InPropertyList,
            InArray,
            InQuotes
        };

        /// <summary>
        /// Allowed first characters of an identifier: ASCII letters, underscore and dollar sign.
        /// </summary>
        static bool IsVariableChar(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_' || c == '$';
        }

        /// <summary>
        /// Characters after the first may also be ASCII digits.
        /// </summary>
        static bool IsVariableMiddleChar(char c)
        {
            return IsVariableChar(c) || (c >= '0' && c <= '9');
        }

    }
}
