/*
 * Extends the schema.org JSON importer by rebuilding the directions from paragraphs inside the
 * recipe-instructions element of the inherited recipeNode; CookingLight and FoodAndWine derive
 * from it and change only Host.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class MyRecipes : SchemaOrgJson
    {
        public override string Host => "myrecipes.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // The class attribute is split on spaces so the element matches even with other
            // classes present; when none is found, Directions keeps its earlier value.
            var directionsNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-instructions")).FirstOrDefault();

            if (directionsNode != null)
            {
                var directions_List = directionsNode.Descendants().Where(n => n.Name.ToLower() == "p")
                    .Select(n => n.InnerText);
                recipe.Directions = Utils.ConvertListToNumberedLines(directions_List.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
            }
            return Task.FromResult(true);

        }
    }
}
