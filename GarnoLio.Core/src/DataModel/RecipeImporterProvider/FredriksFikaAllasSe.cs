/*
 * Importer for fredriksfika.allas.se that runs the schema.org JSON parser and then takes the
 * recipe title from the page's og:title meta content.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GarnoLio.Core.DataModel;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using Newtonsoft.Json.Linq;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class FredriksFikaAllasSe : SchemaOrgJson
    {
        public override string Host
        {
            get
            {
                return "fredriksfika.allas.se";
            }
        }

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
		{
			// Overwrites the title without checking it; with no og:title element, FirstOrDefault
			// gives null and the title becomes null.
			recipe.Title = htmlDoc.DocumentNode.Descendants()
                .Where(c => c.GetAttributeValue("property", "") == "og:title")
                .Select(n => n.GetAttributeValue("content", ""))
                .FirstOrDefault();

            return Task.FromResult(true);
        }
    }
}
