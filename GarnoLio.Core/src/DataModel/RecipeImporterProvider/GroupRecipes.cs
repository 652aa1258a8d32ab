/*
 * Reads serving size and ingredients from the inherited recipeNode of a Microformat provider.
 * Shopping-list links are deleted from the parsed tree before any ingredient text is read, so
 * their link text stays out of each line.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class GroupRecipes : Microformat
    {
        public override string Host => "grouprecipes.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // ServingSize is overwritten with null when no element's class is exactly "servings".
            recipe.ServingSize = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "servings").Select(n => n.InnerText).FirstOrDefault();

            var ingredientsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredients").FirstOrDefault();
            if (ingredientsNode != null)
            {
                // The class is split on spaces so an anchor listing "to_shopping_list" among other
                // classes still matches; ToList copies the matches first because removing nodes
                // while Descendants is still being walked would change the sequence under it.
                var shoppingListItems = ingredientsNode.Descendants("a").Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("to_shopping_list")).ToList();
                foreach (var item in shoppingListItems)
                {
                    // Remove edits htmlDoc itself, so any code reading this document afterwards no
                    // longer sees these links.
                    item.Remove();
                }

                var ingredients = ingredientsNode.Descendants().Where(n => n.Name.ToLower() == "li").Select(n => n.InnerText);

                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients.Select(s => Utils.CleanWhiteSpace(s)));
            }

            return Task.FromResult(true);
        }
    }
}
