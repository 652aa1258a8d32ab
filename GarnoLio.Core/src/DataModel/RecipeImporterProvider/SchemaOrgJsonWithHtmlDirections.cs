using HtmlAgilityPack;
using GarnoLio.Core.DataModel;
using System;
using System.Threading.Tasks;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    /// <summary>
    /// A JSON+LD (Schema.org) recipe parser for sites that add HTML to the plaintext recipe directions
    /// </summary>
    public class SchemaOrgJsonWithHtmlDirections : SchemaOrgJson
    {
        /// <summary>
        /// Directions from JSON-LD may contain markup; loading them as HTML and taking InnerText
        /// leaves only the text.
        /// </summary>
        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // If parsing fails the directions stay as they were rather than aborting the import.
            try
            {
                HtmlDocument recipeDoc = new HtmlDocument();
                recipeDoc.LoadHtml(recipe.Directions);

                recipe.Directions = recipeDoc.DocumentNode.InnerText;
            }
            catch
            {
                // Do nothing
            }

            return Task.FromResult(true);
        }

    }
}
