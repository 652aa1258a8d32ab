/*
 * Supplies the host garnolioonline.com to the inherited GarnoLioBase behaviour.
 */
namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class GarnoLioOnline : GarnoLioBase
    {
        public override string Host => "garnolioonline.com";
    }
}
