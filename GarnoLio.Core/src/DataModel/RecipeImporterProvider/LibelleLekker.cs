/*
 * Replaces the recipe's ingredients with the entries of an "ingredients" token in the JSON data,
 * each stripped of HTML and whitespace-cleaned. Without that token, the ingredients stay as they
 * were.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class LibelleLekker : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "libelle-lekker.be";
            }
        }

        public override Task CustomParse(
            System.Uri uri,
            HtmlDocument htmlDoc,
            Core.DataModel.Recipe recipe,
            bool loadImage)
        {
            var ingredients = json.SelectToken("ingredients");
            // Each entry is cast to a string and wrapped in a div so that markup inside it comes
            // out as text; for example, "<b>2</b> eggs" becomes "2 eggs".
            if (ingredients != null)
                recipe.Ingredients = Utils.ConvertListToSeparateLines(
                    ((IEnumerable<JToken>)ingredients).Select(s => Utils.CleanWhiteSpace(HtmlNode.CreateNode("<div>" + (string)s + "</div>").InnerText)));
            return Task.FromResult(true);
        }
    }
}
