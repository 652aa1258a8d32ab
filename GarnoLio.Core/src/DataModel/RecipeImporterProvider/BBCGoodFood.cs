/*
 * Importer for bbcgoodfood.com that only picks the HTML-stripping Schema.org JSON parser with
 * numbered directions.
 */
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class BBCGoodFood : SchemaOrgJsonWithHtmlDirections
    {
        public override string Host => "bbcgoodfood.com";

        public override bool AddDirectionLineNumbers => true;
    }
}
