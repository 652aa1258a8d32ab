/*
 * Builds numbered directions for sainsburysmagazine.co.uk from the inherited json when
 * recipeInstructions is an array of arrays, reading only the first object of each inner array.
 * Step objects add their text. Section objects add their name, followed by the steps that
 * GetJsonArrayHowToDirections extracts from their itemListElement.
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
    public class SainsburysMagazine : SchemaOrgJson
    {
        public override string Host => "sainsburysmagazine.co.uk";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            if(json != null)
            {
                var directionsElem = json.SelectToken("recipeInstructions");
                // Only the first element is checked for being a JArray; a flat array of step
                // objects skips this block and leaves Directions unchanged.
                if (directionsElem != null && directionsElem is JArray && directionsElem.Count() > 0
                    && directionsElem[0] is JArray)
                {
                    var directions = new System.Collections.Generic.List<string>();
                    foreach(var directionNode in directionsElem)
                    {
                        var directionObj = directionNode[0];
                        if(directionObj is JObject
                            && directionObj["@type"] != null)
                        {
                            var directionType = directionObj["@type"].ToString();
                            // Objects with any other @type are skipped. For example,
                            // [[{"@type":"HowToSection","name":"Sauce","itemListElement":[…]}]]
                            // adds "Sauce" and then that section's steps.
                            if (directionType == "HowToStep")
                            {
                                directions.Add(directionObj["text"].ToString());
                            }
                            else if (directionType == "HowToSection")
                            {
                                // A section without a name adds only its steps.
                                if (directionObj["name"] != null)
                                    directions.Add(directionObj["name"].ToString());
                                directions.AddRange(GetJsonArrayHowToDirections(directionObj["itemListElement"]));
                            }
                        }
                    }
                    recipe.Directions = Utils.ConvertListToNumberedLines(
                        directions,
                        AddDirectionLineNumbers
                    );
                }
            }
            return Task.FromResult(true);
        }
    }
}
