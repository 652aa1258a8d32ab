/*
 * Overwrites the recipe's ingredients with the recipeIngredient value from the JSON data, copied
 * as one string without any cleanup.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class Smulweb : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "smulweb.nl";
            }
        }

        public override Task CustomParse(
            System.Uri uri,
            HtmlDocument htmlDoc,
            Core.DataModel.Recipe recipe,
            bool loadImage)
        {
            var ingredients = json.SelectToken("recipeIngredient");
            // The string cast needs a plain string value; a JSON array there would make it throw.
            if (ingredients != null) recipe.Ingredients = (string)ingredients;
            return Task.FromResult(true);
        }
    }
}
