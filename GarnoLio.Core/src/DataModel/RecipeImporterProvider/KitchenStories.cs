/*
 * Adds directions to a recipe from kitchenstories.io. It finds the first element anywhere in the
 * document whose class tokens include "recipe-steps" and turns each of its p elements into a
 * cleaned, numbered line.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using static GarnoLio.Core.Common.Utils;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class KitchenStories : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "kitchenstories.io";
            }
        }

        public override Task CustomParse(Uri uri, HtmlAgilityPack.HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Note: The Ingredients aren't in the JSON portion of the HTML.
            var steps = htmlDoc.DocumentNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-steps")).FirstOrDefault();
            // Without such a node, Directions is left unchanged.
            if (steps != null)
            {
                // E.g. https://www.kitchenstories.io/api/v1/static/recipe/5c8e116cb03aa0003bae7d07/53aeb442cf047c26893856fa87c9fcfb50ad9839-xf7qy7er29p6k0xia9q724g79/ (shared via share button) or web
                var directions = steps.Descendants("p").Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions.Select(s => CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }
            // All the work is synchronous, so a completed task is returned.
            return Task.FromResult(true);
        }
    }
}
