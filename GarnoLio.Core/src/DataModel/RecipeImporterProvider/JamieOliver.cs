/*
 * Reuses SchemaOrgJson parsing unchanged and only supplies its Host.
 */
namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class JamieOliver : SchemaOrgJson
    {
        public override string Host => "jamieoliver.com";
    }
}
