using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    /// <summary>
    /// Importer for myfitnesspal.com pages; fields are located by their leading label text, because
    /// the page gives these sections no distinguishing class names.
    /// </summary>
    public class MyFitnessPal : EmptyProvider
    {
        public override string Host
        {
            get
            {
                return "myfitnesspal.com";
            }
        }

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            //Header Information
            recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "post-title").Select(d => d.InnerText).FirstOrDefault();
            // A page without a "post-title" element leaves the title empty.
            if (recipe.Title != null && recipe.Title.EndsWith(" | Recipe"))
                recipe.Title = recipe.Title.Substring(0, recipe.Title.Length - " | Recipe".Length);

            //Assuming this website to be somewhat consistent right now and not very good html.
            //The inner node contains inner node for text like 'Ingredients' 'Directions' and so forth without appropriate class names.  This seems the most accurate way to separate out the data unfortunately.

            HtmlNode innerNode = recipeNode.Descendants("p").Where(c => c.InnerText.StartsWith("Ingredients")).FirstOrDefault()?.ParentNode;
            if (innerNode != null)
            {
                // Takes the "li" nodes between the first node whose text starts with "Ingredients"
                // and the one starting with "Directions"; Skip(1) drops the heading node itself.
                var ingredients = innerNode.Descendants().SkipWhile(c => !c.InnerText.StartsWith("Ingredients", StringComparison.CurrentCultureIgnoreCase)).Skip(1).TakeWhile(c => !c.InnerText.StartsWith("Directions", StringComparison.CurrentCultureIgnoreCase)).Where(n => n.Name == "li").Select(n => Utils.CleanWhiteSpace(n.InnerText));
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);
                // Directions are the "p" nodes after the "Directions" heading up to the "Serves:"
                // line, so a page without that line runs to the end of the node.
                var directions = innerNode.Descendants().SkipWhile(c => !c.InnerText.StartsWith("Directions", StringComparison.CurrentCultureIgnoreCase)).Skip(1).TakeWhile(c => !c.InnerText.StartsWith("Serves:", StringComparison.CurrentCultureIgnoreCase)).Where(n => n.Name == "p").Select(n => Utils.CleanWhiteSpace(n.InnerText));
                recipe.Directions = Utils.ConvertListToNumberedLines(directions, AddDirectionLineNumbers);
                var serving = innerNode.Descendants().Where(c => c.InnerText.StartsWith("Serves:") || c.InnerText.StartsWith("Serving Size:")).Select(d => d.InnerText).FirstOrDefault();
                if (serving != null)
                {
                    // With a "|" only the text between the label and the bar is kept, e.g.
                    // "Serves: 4 | Serving Size: 1 cup" gives "4 ". The fixed offset assumes
                    // exactly one space after the colon.
                    if (serving.StartsWith("Serves:") && serving.Contains("|"))
                        recipe.ServingSize = serving.Substring("Serves: ".Length, serving.IndexOf("|") - "Serves: ".Length);
                    else if (serving.StartsWith("Serving Size:") && serving.Contains("|"))
                        recipe.ServingSize = serving.Substring("Serving Size: ".Length, serving.IndexOf("|") - "Serving Size: ".Length);
                    else
                        recipe.ServingSize = serving;
                }

                var nutritionString = innerNode.Descendants().Where(c => c.InnerText.StartsWith("Calories:")).Select(d => d.InnerText).FirstOrDefault();
                if (!string.IsNullOrEmpty(nutritionString))
                {
                    // The nutrition serving size is the whole remainder after "Serving Size: ",
                    // which can include text past a "|".
                    if (serving != null && serving.Contains("Serving Size: "))
                    {
                        // "Nutrition Facts;Serving Size: 4 burgers or 8 bites;Calories: 406 kcals;Total Fat: 15 g 10 %;Saturated Fat: 5 g 25 %;Cholesterol: 49 mg 16 %;Sodium: 852 mg 37 %;Total Carbohydrate: 54 g 18 %;Dietary Fiber: 4 g 16 %;Sugar: 8 g;Protein: 15 g;;Daily values (DV) are based on a 2,000-calorie diet."
                        //NOTE: Actually MyFitnessPal has a Pro version where you can edit the nutrients per serving size which is why this semi exists.
                        recipe.NutServingSize = serving.Substring(serving.IndexOf("Serving Size: ") + "Serving Size: ".Length);
                    }
                    var nutritionItems = nutritionString.Split(';');
                    // Matches by substring, so the first item containing the key wins; each value
                    // is the first decimal in the item, read with invariant culture, or null when
                    // no item matches.
                    Func<string, double?> GetNutritionItem = s => nutritionItems.Where(n => n.Contains(s)).Select(n => NutritionFormat.NutrtionValueFromStringInvariantCulture(Utils.ExtractFirstDecimalFromString(n))).FirstOrDefault();
                    recipe.NutCalories = GetNutritionItem("Calories");
                    recipe.NutTotalFat = GetNutritionItem("Total Fat");
                    // Lowercase-free key so both "Saturated" and "saturated" match.
                    recipe.NutSaturatedFat = GetNutritionItem("aturated Fat");
                    recipe.NutCholesterol = GetNutritionItem("Cholesterol");
                    recipe.NutSodium = GetNutritionItem("Sodium");
                    recipe.NutTotalCarbohydrate = GetNutritionItem("Carbohydrate");
                    recipe.NutDietaryFiber = GetNutritionItem("Dietary Fiber");
                    // "Sugar" also matches "Sugars"; the first such item is used.
                    recipe.NutSugars = GetNutritionItem("Sugar");
                    recipe.NutProtein = GetNutritionItem("Protein");
                }
            }

            //Image load
            HtmlNode imageNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "post-featured").FirstOrDefault()?.Descendants("img").FirstOrDefault();
            if (imageNode != null)
            {
                var src = imageNode.GetAttributeValue("src", "");
                if(!string.IsNullOrEmpty(src))
                    await LoadImage(uri, recipe, loadImage, src);
            }
        }
    }
}
